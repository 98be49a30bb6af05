/*
 * Defines a DeviceHardware analytics category with two actions. Info reports screen size and
 * ratio, model, GPU, OS, CPU and memory as one event. InfoException reports a message with its
 * stack trace. Each action builds a dictionary keyed by parameter name and passes it, with the
 * category and action names, to DeviceHardware.Analytics.LogEvent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelbeDor {
    public class DeviceHardware : CA.AnalyticsCategory<DeviceHardware> {
        /// <summary>
        /// The caller chooses the bucket, and the numeric ratio is sent alongside it. Values that
        /// fit no named bucket are meant for ratio_other.
        /// </summary>
        public enum RatioType
        {
            ratio_3_4, ratio_9_16, ratio_S8, ratio_iPhoneX, ratio_other
        }

        public class Info : AnalyticsAction<DeviceHardware.Info>
        {
            public static void LogEvent(float resolutionWidth, float resolutionHeight, float sizeInInches, RatioType ratioType, float ratio, 
                                        string model, 
                                        string graphicsDeviceName, int graphicsShaderLevel,
                                        string operatingSystem, 
                                        int processorCount, int processorFrequency, string processorType, 
                                        int systemMemorySize)
            {
                Dictionary<string, object> customParameters = new Dictionary<string, object> {
                    { "resolutionWidth", resolutionWidth },
                    { "resolutionHeight", resolutionHeight },
                    { "sizeInInches", sizeInInches },
                    { "ratioType", ratioType },
                    { "ratio", ratio },

                    { "model", model },
                    { "graphicsDeviceName", graphicsDeviceName },
                    { "graphicsShaderLevel", graphicsShaderLevel },
                    { "operatingSystem", operatingSystem },
                    { "processorCount", processorCount },
                    { "processorFrequency", processorFrequency },
                    { "processorType", processorType },
                    { "systemMemorySize", systemMemorySize }
    			};
                // Floats and ints keep their types in the dictionary, and each adapter decides how
                // to serialise them.
                DeviceHardware.Analytics.LogEvent(DeviceHardware.CategoryName, DeviceHardware.Info.ActionName, customParameters );
            }
        }

        public class InfoException : AnalyticsAction<DeviceHardware.InfoException>
        {
            public static void LogEvent(string message, string stackTrace)
            {
                Dictionary<string, object> customParameters = new Dictionary<string, object> {
                    {"message", message},
                    {"stackTrace", stackTrace}
    			};
                // Uses the same category name as Info with its own action name, so both events are
                // grouped under DeviceHardware.
                DeviceHardware.Analytics.LogEvent(DeviceHardware.CategoryName, DeviceHardware.InfoException.ActionName, customParameters );
            }
        }
    }
}
