using GooglePlayGames.BasicApi.Multiplayer;


namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A delegate for encrypting or decrypting a data buffer.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

}
