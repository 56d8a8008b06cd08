/*
 * Holds an enabled flag and an array of entries, each built from a MetaProperty by copying its
 * name and kind and turning its Path and Alias types into name strings, with field-by-field
 * equality and a matching hash.
 */
using FullSerializer.Internal;

namespace FullSerializer
{
    public struct SerializedTable
    {
        public bool IsEnabled;
        public SerializedTable.TableEntry[] Entries;

        public struct TableEntry
        {
            public string Name;
            public string Kind;
            public string Path;
            public string Alias;

            public TableEntry(MetaProperty property)
            {
                Name = property.Name;
                Kind = property.Kind;
                // Path is always formatted with the extra true argument, while Alias below uses
                // the one-argument call.
                Path = TypeNameFormatter.GetTypeName(property.Path, true);
                // Alias stays null when the property has none, so two alias-less entries still
                // match in AllFieldsMatch.
                Alias = null;
                if (property.Alias != null)
                {
                    Alias = TypeNameFormatter.GetTypeName(property.Alias);
                }
            }

            public static bool AllFieldsMatch(TableEntry first, TableEntry second)
            {
                return first.Name == second.Name &&
                       first.Kind == second.Kind &&
                       first.Path == second.Path &&
                       first.Alias == second.Alias;
            }

            public static bool NotAllFieldsMatch(TableEntry first, TableEntry second)
            {
                return !AllFieldsMatch(first, second);
            }

            public override bool Equals(object other)
            {
                // A null or any non-TableEntry object is unequal.
                if (!(other is TableEntry))
                {
                    return false;
                }
                return AllFieldsMatch(this, (TableEntry)other);
            }

            public override int GetHashCode()
            {
                // Name, Kind and Path must be non-null here; a null and an empty Alias both add 0.
                return Name.GetHashCode() +
                       17 * Kind.GetHashCode() +
                       17 * Path.GetHashCode() +
                       (string.IsNullOrEmpty(Alias) ? 0 : 17 * Alias.GetHashCode());
            }
        }
    }
}
