/*
 * Swaps Persian yeh and keheh for Arabic yeh and kaf; null or empty text comes back unchanged.
 */
namespace EnterpriseFramework.Entity.Common.Base
{
   public static class PersianStringFixer
    {
        public static string SetValidPesianChar(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            else
            {
                text = text.Replace('ی', 'ي');
                text = text.Replace('ک', 'ك');
                return text;
            }
          
        }
    }
}
