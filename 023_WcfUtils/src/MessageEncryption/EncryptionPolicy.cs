/*
 * Names one message processing step: encrypting, decrypting, compressing or decompressing.
 */
namespace WcfUtils.MessageEncryption
{
    public enum EncryptionPolicy
    {
        Encrypt,
        Decrypt,
        Compress,
        DeCompress
    }
}
