/*
 * Holds one parsed contact: its source file, number, names, phone numbers, raw lines and a
 * duplicate flag. The parser fills it through the Add methods while reading lines. The exporter
 * reads it back through GetData, GetFullName, GetID and ComparePhone.
 */
using System;
using System.Collections.Generic;

namespace MeldeNia
{
    class VCard
    {
        /// <summary>
        /// Raw lines accumulated with a newline after each. The field starts as null, which
        /// concatenation treats as empty, so GetData returns null only when no line was added.
        /// </summary>
        private string _element;
        private string _filename;
        private string _name;
        private string _fName;

        public List<string> Phone { get => _phone; set => _phone = value; }

        private List<string> _phone;
        /// <summary>
        /// Set by the phone comparison in the form; the merge export skips flagged cards.
        /// </summary>
        private bool _isDuplicate = false;
        private int _id;

        public VCard()
        {
            Phone = new List<string>();
        }

        public void AddFileName(string filename)
        {
            _filename = filename;
        }

        public void AddID(int id)
        {
            _id = id;
        }

        public int GetID()
        {
            return _id;
        }

        public void AddName(string name)
        {
            _name = name;
        }

        public void AddFName(string fName)
        {
            _fName = fName;
        }

        /// <summary>
        /// Prefers the N value with semicolons turned into spaces, so "Doe;John;;;" gives "Doe John
        /// ". Otherwise it falls back to FN, or returns null when neither was set. The replacement
        /// is written back, so repeated calls return the same text.
        /// </summary>
        public string GetFullName()
        {
            if(_fName == null)
            {
                return _name;
            }
            else
            {
                _fName = _fName.Replace(";", " ");

                return _fName;
            }

            
        }

        public string GetFileName()
        {
            return _filename;
        }

        public void AddPhone(string phone)
        {
            Phone.Add(phone);
        }

        public List<string> GetPhone()
        {
            return Phone;
        }
        public void SetIsDuplicate()
        {
            _isDuplicate = true;
        }

        public bool GetIsDuplicate()
        {
            return _isDuplicate;
        }

        public void AddElement (string element)
        {
            _element = _element + element + Environment.NewLine;
        }

        public string GetData()
        {
            return _element;
        }

        public bool ComparePhone(string phone)
        {
            foreach (string item in Phone)
            {
                // An exact ordinal comparison, so "+1 555" and "1555" do not match.
                if(item.Equals(phone))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
