using System;

namespace BrateLor
{
    public enum VnaFamilyEnum
    {
        S2,
        S4,
        TR,
        R
    }

    /// <summary>
    /// The identity of the connected analyzer, taken from its *IDN? reply.
    /// </summary>
    public class Vna
    {
        public string idnString = "";
        public string model = "";
        public string modelString = "";
        public string serialNumberString = "";
        public string versionString = "";
        /// <summary>
        /// Null when the model name starts with none of the known families.
        /// </summary>
        public VnaFamilyEnum? family;

        /// <summary>
        /// Reads a reply of the form "maker,model,serial,version". A reply with fewer than four
        /// fields throws and leaves every field as it was.
        /// </summary>
        public void PopulateInfo(string idn)
        {
            string[] fields = idn.Split(',');
            if (fields.Length < 4)
            {
                throw new FormatException("*IDN? reply has fewer than four fields: " + idn);
            }

            model = fields[1].Trim();
            modelString = fields[0].Trim() + " " + model;
            serialNumberString = fields[2].Trim();
            versionString = fields[3].Trim();

            family = null;
            foreach (VnaFamilyEnum f in Enum.GetValues(typeof(VnaFamilyEnum)))
            {
                if (model.StartsWith(f.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    family = f;
                    break;
                }
            }
        }
    }
}
