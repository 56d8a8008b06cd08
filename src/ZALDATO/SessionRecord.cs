/*
 * Holds a title, subtitle and rank for one session, plus a static list of records shared by all
 * instances.
 */
using System.Collections.Generic;

namespace ZALDATO
{
    public class SessionRecord
    {
        public static List<SessionRecord> Records;

        public string Title { get; set; }
        public int Rank { get; set; }

        public string Subtitle { get; set; }
    }
}
