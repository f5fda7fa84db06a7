/*
 * Fills one leaderboard row with a club member's rank, name, VIP level, contribution and avatar.
 * The two SetParams overloads do the same steps. One takes an avatar index, looks up the sprite
 * name through AvatarManager and stores the index as clubID for OpenProfile. The other takes a
 * sprite name directly. Both end in SetSprite. The callers shown pass -1 as level, which hides the
 * level label.
 */
using UnityEngine;

public class UIClubPlate : MonoBehaviour {

    public UILabel clubRank;
    public UILabel clubName;
    public UILabel clubLevel;
    public UILabel clubContribution;
    public int clubID;

    public UISprite avatarSprite;

    public GameObject mvpThing;
    public GameObject mvpSprite;

    public UILabel vipLevel;

    public void SetParams(int ID, int rankNum, int level, int contribution, string Name, int vipLvl, string fbid, UIClubsBoard cb = null)
    {
        clubID = ID;
        clubRank.text = rankNum.ToString() + ".";
        // The rank is zero-padded in the object name so names sort in rank order, e.g. rank 7
        // gives "007_ClubPlate".
        this.gameObject.name = rankNum.ToString("000") + "_ClubPlate";
        clubName.text = Name;

        if (!(vipLevel == null))
            vipLevel.text = "VIP: " + vipLvl.ToString();

        if (clubLevel != null)
        {
            clubLevel.text = level.ToString();

            // A level of 0 or below hides the label, so a caller passing -1 shows no level at all.
            if (level <= 0) NGUITools.SetActive(clubLevel.gameObject, false);
        }

        // "#,##0" adds group separators and keeps at least one digit, e.g. 12345 becomes "12,345"
        // and 0 stays "0".
        clubContribution.text = contribution.ToString("#,##0");

        // In this overload the same ID serves both as clubID and as the avatar sprite index.
        SetSprite(AvatarManager.Instance.GetSpriteFromIndex(ID), fbid);

        if (null != mvpThing && null != mvpSprite)
        {
            // The MVP marker shows only for ranks 1 through 10; rank 0 or a negative rank hides
            // it.
            NGUITools.SetActive(mvpThing, rankNum <= 10 && rankNum > 0);
            NGUITools.SetActive(mvpSprite, rankNum <= 10 && rankNum > 0);
        }
    }

    public void SetParams(string spriteName, int rankNum, int level, int contribution, string Name, int vipLvl, string fbid, UIClubsBoard cb = null)
    {
        clubRank.text = rankNum.ToString() + ".";
        this.gameObject.name = rankNum.ToString("000") + "_ClubPlate";
        clubName.text = Name;

        if (!(vipLevel == null))
            vipLevel.text = "VIP: " + vipLvl.ToString();

        if (clubLevel != null)
        {
            clubLevel.text = level.ToString();

            if (level <= 0) NGUITools.SetActive(clubLevel.gameObject, false);
        }

        clubContribution.text = contribution.ToString("#,##0");

        SetSprite(spriteName, fbid);

        if (null != mvpThing && null != mvpSprite)
        {
            NGUITools.SetActive(mvpThing, rankNum <= 10 && rankNum > 0);
            NGUITools.SetActive(mvpSprite, rankNum <= 10 && rankNum > 0);
        }
    }

    private void SetSprite(string spriteName, string fbid)
    {
        // The name "facebook" alone is not enough: with an empty fbid the else branch runs and
        // "facebook" is set as a plain sprite name.
        if (spriteName == "facebook" && !string.IsNullOrEmpty(fbid))
            FacebookPlugin.ReplaceAvatarWithProfilePic(this.avatarSprite, fbid);
        else
        {
            // Reverting first clears any profile picture left on a reused plate by an earlier
            // call.
            FacebookPlugin.RevertProfilePicToAvatar(this.avatarSprite);
            this.avatarSprite.spriteName = spriteName;
        }
    }

    public void OpenProfile()
    {
        OpenProfileFromLeaderboard(clubID);
    }

    void OpenProfileFromLeaderboard(int ID)
    {
    }

}
