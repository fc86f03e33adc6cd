/*
 * Holds a date, a key string and a flag for XML serialization; the defaults are now, an empty key
 * and false.
 */
using System;

namespace WordListCreator2.Classes
{
        public class RegistrationData
        {
            public DateTime CurrentDate;
            public string RegistrationKey;
            public bool ValildKey;

            public RegistrationData()
            {
                CurrentDate = DateTime.Now;
                RegistrationKey = "";
                ValildKey = false;
            }
        }

}
