namespace GooglePlayGames.BasicApi
{
    /* BufferEncrypter delegates apply a full round-trip encryption
     * scheme to the given data blob.  When encrypt is set to false,
     * data is the result of a previous encryption transaction and is
     * to be decoded/decrypted.  When encrypt is set, data is understood
     * to be from a previous decryption, and is to be reencrypted before
     * being returned.
     *
     * Note that data may be null on encrypt if the client is requesting
     * a new encryption stream.
     */
     public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
