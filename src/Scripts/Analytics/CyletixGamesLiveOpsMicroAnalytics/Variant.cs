/*
 * JSON object that holds every value as a string; Add returns itself so calls can be chained.
 */
using SimpleJSON;

namespace SelbeDor.MicroAnalytics
{
    internal class Variant : JSONClass
    {
        public Variant()
        {
        }

        public Variant Add(string key, object value)
        {
            // bool.ToString would give "True", so booleans are written lowercase; a null value
            // throws at GetType.
            if (value.GetType() == typeof(bool))
            {
                this[key] = (bool) value ? "true" : "false";
            }
            else
            {
                this[key] = value.ToString();
            }

            return this;
        }
    }
}
