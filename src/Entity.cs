/*
 * Record pairing a generated string id with a creation time.
 */
using System;

namespace Base36IdTestConsole
{
    public class Entity
    {
        public string Id { get; set; }
        public DateTime Created { get; set; }
    }
}
