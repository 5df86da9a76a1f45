/*
 * Password helpers that return exactly what Crypt.encrypt and Crypt.decrypt return for the given
 * text.
 */
namespace AlmeRia
{
    public static class ClsSecurity
    {
        public static string EncryptPassword(string EncryptionText)
        {

            return Crypt.encrypt(EncryptionText);
        }

        public static string DecryptPassword(string DecryptionText)
        {
            return Crypt.decrypt(DecryptionText);
        }

    }
}
