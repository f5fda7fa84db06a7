namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A delegate for receiving multiplayer invitations.
    /// </summary>
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);

}
