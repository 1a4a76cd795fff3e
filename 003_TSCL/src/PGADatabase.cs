/*
 * Pairs a display name with a list of LocationData rows and an optional file path. Two instances
 * count as equal when their DataName strings match, whatever their rows or paths.
 */
using System;
using System.Collections.Generic;

namespace TSCL
{
    public class PGADatabase
    {
        public string DataName { get; set; }        // Veri tabanı ismi
        public List<LocationData> DataValues { get; set; }      // Gerçek Veriler
        public string DatabasePath { get; set; }        // Veri tabanı dosyasının yolu

        public PGADatabase()
        {}
        
        public PGADatabase(string name, List<LocationData> data)
        {
            this.DataName = name;
            this.DataValues = data;
        }

        /// <summary>
        /// Sets the name and path only, leaving DataValues null until rows are assigned.
        /// </summary>
        public PGADatabase(string name, string path)
        {
            this.DataName = name;
            this.DatabasePath = path;
        }

        #region Operators
        /// <summary>
        /// Returns the name alone, so any text display of the object shows DataName.
        /// </summary>
        public override string ToString()
        {
            return this.DataName;
        }

        /// <summary>
        /// Compares only DataName, ordinal and case-sensitive; a null argument or an object of
        /// another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var result = false;
            if ((obj is PGADatabase) && (obj as PGADatabase).DataName.Equals(this.DataName))
            {
                result = true;
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Equal databases share a name, so the hash comes from the name as well.
            return this.DataName == null ? 0 : this.DataName.GetHashCode();
        }
        #endregion
    }
}
