namespace AlmeRia
{
    public static class ClsSecurity
    {
        public static string EncryptPassword(string EncryptionText)
        {

            string decreptedPassword = Crypt.encrypt(EncryptionText);

            return decreptedPassword;
        }

        public static string DecryptPassword(string DecryptionText)
        {
            string EncryptedPassword = Crypt.decrypt(DecryptionText);

            return EncryptedPassword;
        }

    }
}
