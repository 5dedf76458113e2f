/*
 * Holds one letter as a flat set of string properties: identifiers, glyph forms, names,
 * transcription, IPA, counterparts in other scripts, and hints in three languages. There is also a
 * learned flag.
 */
namespace X_ArabicMusnad
{
    public class Letter
    {
        public string id { get; set; }
        public string tasteID { get; set; }
        public string letter { get; set; }
        public string ancientA { get; set; }
        public string arabic { get; set; }
        public string nameAr { get; set; }
        public string nameLt { get; set; }
        public string nameUnicode { get; set; }
        public string transcription { get; set; }
        public string corrPhoenician { get; set; }
        public string corrGeaez { get; set; }
        public string corrHebrew { get; set; }
        public string corrSyriac { get; set; }
        public string corrUgaritic { get; set; }
        public string corrNabatean { get; set; }
        public string hints_Ar { get; set; }
        public string hints_En { get; set; }
        public string hints_De { get; set; }
        public string ipa { get; set; }

        /// <summary>
        /// XmlSerializer skips this flag, so it is never written to XML and stays false after any
        /// XML deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool learned { get; set; }
    }
}
