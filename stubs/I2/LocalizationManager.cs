// Stand-in for I2 Localization's LocalizationManager and LocalizedString: a term answers its own name (I2/Data/terms.json adds the parameter slots of the terms that take one); {[PARAM]} filling is real.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        /// <summary>The translation of a term: the term itself, with its parameter slots where terms.json gives them.</summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            string result;
            TryGetTranslation(Term, out result, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage);
            return result;
        }

        public static bool TryGetTranslation(string Term, out string Translation, bool FixForRTL = true, int maxLineLengthForRTL = 0,
            bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            Translation = Term != null && Terms.TryGetValue(Term, out var text) ? text : Term;
            return !string.IsNullOrEmpty(Term);
        }

        /// <summary>The terms that take a parameter, with their slots (I2/Data/terms.json, {"term":"term {[PARAM]}"}); any other term is its own text.</summary>
        static Dictionary<string, string> s_terms;
        static Dictionary<string, string> Terms
        {
            get
            {
                if (s_terms != null) return s_terms;
                var path = System.IO.Path.Combine(AppContext.BaseDirectory, "I2", "Data", "terms.json");
                s_terms = System.IO.File.Exists(path)
                    ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(path))
                    : new Dictionary<string, string>();
                return s_terms;
            }
        }

        /// <summary>Replaces each {[NAME]} in the text with the value given for NAME.</summary>
        public static void ApplyLocalizationParams(ref string translation, Dictionary<string, object> parameters, bool allowLocalizedParameters = true)
        {
            if (translation == null || parameters == null) return;
            foreach (KeyValuePair<string, object> p in parameters)
            {
                string token = "{[" + p.Key + "]}";
                if (translation.IndexOf(token, StringComparison.Ordinal) < 0) continue;
                translation = translation.Replace(token, p.Value == null ? "" : p.Value.ToString());
            }
        }

        /// <summary>Same, asking a function for each parameter named in the text.</summary>
        public static void ApplyLocalizationParams(ref string translation, Func<string, object> getParam, bool allowLocalizedParameters = true)
        {
            if (translation == null || getParam == null) return;
            int start = 0;
            while (true)
            {
                int open = translation.IndexOf("{[", start, StringComparison.Ordinal);
                if (open < 0) return;
                int close = translation.IndexOf("]}", open + 2, StringComparison.Ordinal);
                if (close < 0) return;
                string name = translation.Substring(open + 2, close - open - 2);
                object value = getParam(name);
                if (value == null) { start = close + 2; continue; }
                string text = value.ToString();
                translation = translation.Substring(0, open) + text + translation.Substring(close + 2);
                start = open + text.Length;
            }
        }
    }

    /// <summary>A serialized term reference; its text is the term's translation. A class here (I2 has a struct) so that an
    /// unfilled field still holds an empty term, as Unity's serializer leaves it.</summary>
    [Serializable]
    public class LocalizedString
    {
        public string mTerm = "";

        public LocalizedString() { }
        public LocalizedString(string term) { mTerm = term ?? ""; }

        public static implicit operator string(LocalizedString s) { return s == null ? null : s.ToString(); }
        public static implicit operator LocalizedString(string term) { return new LocalizedString(term); }

        public override string ToString() { return LocalizationManager.GetTranslation(mTerm) ?? ""; }
    }
}
