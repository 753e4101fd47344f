/*
 * Reads key=value settings once from Postprocessor.cfg in the application base directory and
 * serves integer lookups from them. Its main use is the number of decimals for a key, read from
 * the decimals.<key> entries. The first access to Instance loads the file, and every later lookup
 * uses that in-memory copy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace JALBETRA.PostProcessor.Generic.Cfg
{
    public class ConfigurationService
    {
        private static ConfigurationService instance;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        private ConfigurationService(string path)
        {
            // Lines without '=' or starting with it are skipped. Key and value are trimmed, text
            // after the first '=' stays in the value, and a repeated key keeps its last value, so
            // " decimals.XYZ = 3 " stores decimals.XYZ → 3.
            foreach (string line in File.ReadAllLines(path))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                    this.values[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
            }
        }

        public static ConfigurationService Instance
        {
            get
            {
                if (ConfigurationService.instance == null)
                    ConfigurationService.instance = new ConfigurationService(Path.Combine(AppContext.BaseDirectory, "Postprocessor.cfg"));
                return ConfigurationService.instance;
            }
        }

        public bool GetPostprocessorConfigurationParameterValue(string key, out int value)
        {
            value = 0;
            string text;
            // Gives false, with value 0, when the key is absent or its text is not an
            // invariant-culture integer.
            return this.values.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public static int GetDecimalsByKey(string key)
        {
            int decimals;
            // An absent or non-integer entry throws, so the format and tolerance builders never
            // fall back to a default.
            if (!ConfigurationService.Instance.GetPostprocessorConfigurationParameterValue("decimals." + key, out decimals))
                throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ParameterNotValid + key);
            return decimals;
        }

        public static int GetLinearAxisDecimals()
        {
            return ConfigurationService.GetDecimalsByKey("XYZ");
        }
    }
}
