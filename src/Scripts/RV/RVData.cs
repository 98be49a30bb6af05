using System;
using UnityEngine;

namespace RV {
    public class RVData {
        string defaultValue;
        string stringValue;
        bool boolValue;
        long longValue;
        double doubleValue;
        int intValue;
        float floatValue;

        public RVData(string defaultValue) {
            if (string.IsNullOrEmpty(defaultValue)) {
                defaultValue = string.Empty;
                Debug.LogError("RVData. Default value is empty or null!");
            }

            this.stringValue = defaultValue;
            this.defaultValue = defaultValue;
        }

        public RVData(string stringValue, string defaultValue) {
            if (string.IsNullOrEmpty(stringValue)) {
                stringValue = defaultValue ?? string.Empty;
                Debug.LogError("RVData. Value is empty or null!");
            }

            if (string.IsNullOrEmpty(defaultValue)) {
                defaultValue = string.Empty;
                Debug.LogError("RVData. Default value is empty or null!");
            }

            this.stringValue = stringValue;
            this.defaultValue = defaultValue;
        }

        public static implicit operator string(RVData d) {
            return d.stringValue;
        }

        public static implicit operator bool(RVData d) {
            return d.ToBoolean();
        }

        public static implicit operator long(RVData d) {
            return d.ToLong();
        }

        public static implicit operator double(RVData d) {
            return d.ToDouble();
        }

        public static implicit operator int(RVData d) {
            return d.ToInt();
        }

        public static implicit operator float(RVData d) {
            return d.ToFloat();
        }

        // Uses default value if stringValue cannot be parsed
        bool ToBoolean() {
            bool res = false;

            try {
                res = Convert.ToBoolean(stringValue);
            } catch {
                Debug.LogError("RVData. Parsing value: " + stringValue + " to boolean failed!");

                try {
                    res = Convert.ToBoolean(defaultValue);
                } catch {
                    Debug.LogError("RVData. Parsing default value: " + defaultValue + " to boolean failed!");
                }
            }

            return res;
        }

        long ToLong() {
            long res = 0;

            try {
                res = Convert.ToInt64(stringValue);
            } catch {
                Debug.LogError("RVData. Parsing value: " + stringValue + " to long failed!");

                try {
                    res = Convert.ToInt64(defaultValue);
                } catch {
                    Debug.LogError("RVData. Parsing default value: " + defaultValue + " to long failed!");
                }
            }

            return res;
        }

        double ToDouble() {
            double res = 0;

            try {
                res = Convert.ToDouble(stringValue, System.Globalization.CultureInfo.InvariantCulture);
            } catch {
                Debug.LogError("RVData. Parsing value: " + stringValue + " to double failed!");

                try {
                    res = Convert.ToDouble(defaultValue, System.Globalization.CultureInfo.InvariantCulture);
                } catch {
                    Debug.LogError("RVData. Parsing default value: " + defaultValue + " to double failed!");
                }
            }

            return res;
        }

        int ToInt() {
            return (int) ToLong();
        }

        float ToFloat() {
            return (float) ToDouble();
        }
    }
}
