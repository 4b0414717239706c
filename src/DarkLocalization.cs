/*
 * Keeps localized string templates in one name-to-template dictionary, reached through a lazily
 * created shared instance, and formats them with caller arguments through an indexer. Text files
 * are parsed into a flat name/value array, which the pair loader strips of brackets and writes
 * through the indexer setter. Any failure while reading or loading a file surfaces as
 * FileDataLoadingException carrying the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DarkLogger;

namespace DarkLocalization
{
    public class FileDataLoadingException : Exception
    {
        public FileDataLoadingException(string filePath, Exception innerException)
            : base($"Failed to load localization data from {filePath}", innerException)
        { }
    }

    public class DarkLocalization
    {
        private readonly Dictionary<string, string> _localizationData = new Dictionary<string, string>();

        private static DarkLocalization _instance;
        public static DarkLocalization Instance => _instance ?? (_instance = new DarkLocalization());

        /// <summary>
        /// The getter fills the template with args, so "Hello {0}" with args "Ann" yields "Hello
        /// Ann"; the setter ignores args and stores the template unformatted.
        /// </summary>
        public string this[string name, params object[] args]
        {
            get
            {
                try
                {
                    // a missing key returns the key itself, and so does a format failure such as a
                    // placeholder index beyond args.Length; the failure is logged but never
                    // thrown.
                    return _localizationData.ContainsKey(name) ? string.Format(_localizationData[name], args) : name;
                }
                catch (Exception ex)
                {
                    DebugLogger.Instance.Exception(ex);
                    DebugLogger.Instance.Error("Failed to format localization string");
                    return name;
                }
            }
            set
            {
                _localizationData[name] = value;
            }
        }

        public void LoadData(string[] data, bool additive = true, bool overwriteData = true)
        {
            //load data as alternating pairs: [varName] followed by its string value
            //data[0] and data[1] hold the first name and its value

            if (!additive)
                _localizationData.Clear();

            // The condition drops an unpaired trailing element: with five elements, pairs start at
            // 0 and 2 and data[4] is ignored.
            for (var i = 0; i + 1 < data.Length; i += 2)
            {
                var localizationName = data[i];

                //remove [ and ]
                if (localizationName.Length > 0 && localizationName[0] == '[')
                    localizationName = localizationName.Remove(0, 1);
                // Only one bracket is removed at each end, so "[[a]]" becomes "[a]" and a bare "a"
                // passes unchanged.
                if (localizationName.Length > 0 && localizationName[localizationName.Length - 1] == ']')
                    localizationName = localizationName.Remove(localizationName.Length - 1, 1);

                var localizationValue = data[i + 1];
                // With overwriteData false, an existing name keeps its value, and within one array
                // the first duplicate wins; otherwise the last wins.
                if (!_localizationData.ContainsKey(localizationName) || overwriteData)
                    this[localizationName] = localizationValue;
            }
        }

        public void LoadDataFromFile(string filePath)
        {
            //loads data from a file: a [varName] line followed by the lines of its value
            try
            {
                var fileData = File.ReadAllLines(filePath);
                var processedData = new List<string>();
                string currentLocalization = null;
                var currentValue = string.Empty;

                foreach (var line in fileData)
                {
                    // No trimming is done, so " [a]" with a leading space counts as a value line.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        //new identifier is found. Add the old one
                        if (!string.IsNullOrEmpty(currentLocalization))
                        {
                            processedData.AddRange(new[] { currentLocalization, currentValue });
                        }

                        currentLocalization = line;
                        currentValue = string.Empty;
                    }
                    else
                    {
                        // Lines before the first header are discarded.
                        if (currentLocalization == null)
                            continue;

                        // Leading blank lines vanish because nothing is appended while the value
                        // is empty, but later blank lines survive: "a", "", "b" gives "a\n\nb".
                        if (!string.IsNullOrEmpty(currentValue))
                            currentValue += "\n";
                        currentValue += line;
                    }
                }

                // The final entry has no following header, so it is flushed here.
                if (!string.IsNullOrEmpty(currentLocalization))
                {
                    processedData.AddRange(new[] { currentLocalization, currentValue });
                }

                // The defaults make file entries merge into existing data and replace matching
                // names.
                LoadData(processedData.ToArray());
            }
            catch (Exception ex)
            {
                throw new FileDataLoadingException(filePath, ex);
            }
        }
    }
}
