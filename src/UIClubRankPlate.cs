/*
 * Fills one competitive-ranking row from a ClubStat. The player's own club replaces the passed
 * background with "tile_color_03" and the highlighted colour, and a prize of zero or less shows
 * "-".
 */
using UnityEngine;

public class UIClubRankPlate : MonoBehaviour
{
    [SerializeField] private UILabel rankLabel, nameLabel, pointsLabel, prizePointsLabel;
    [SerializeField] private UISprite bgSprite;
    [SerializeField] private Color NormalColor, HighlightedColor;

    public void Init(ClubStat club, string bgSpriteName)
    {
        rankLabel.text = club.rank.ToString() + ".";
        nameLabel.text = club.name;
        pointsLabel.text = club.points.ToString();
        prizePointsLabel.text = (club.prizePoints > 0) ? club.prizePoints.ToString() : "-";
        bgSprite.color = (club.myClub) ? HighlightedColor : NormalColor;
        bgSprite.spriteName = (club.myClub) ? "tile_color_03" : bgSpriteName;
    }
}
