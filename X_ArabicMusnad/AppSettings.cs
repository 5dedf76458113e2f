/*
 * Holds a language string and three integer positions as public settable properties, with a
 * parameterless constructor.
 */
namespace X_ArabicMusnad
{
    public class AppSettings
    {
        public string sprache { get; set; }
        public int aktRubrik { get; set; }
        public int aktZitat { get; set; }
        public int aktBild { get; set; }

        public AppSettings() { }
    }
}
