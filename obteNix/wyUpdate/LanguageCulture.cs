/*
 * Pairs a culture name with an optional language file name.
 */
namespace wyUpdate
{
    public class LanguageCulture
    {
        public string Culture;
        public string Filename;

        public LanguageCulture(string culture)
        {
            Culture = culture;
        }
    }
}
