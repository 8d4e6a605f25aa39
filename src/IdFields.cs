using System;

namespace Base36Id
{
    /// <summary>
    /// The fields that IdGenerator.Parse reads from an id.
    /// </summary>
    public class IdFields
    {
        /// <summary>
        /// The moment the id was made (UTC): InServiceDate plus the time part.
        /// </summary>
        public DateTime Created { get; set; }
        /// <summary>
        /// The random part, 0 to 36^5 - 1.
        /// </summary>
        public int RandomPart { get; set; }

        /// <summary>
        /// The id in its 16-character upper-case form, rebuilt from the fields.
        /// </summary>
        public override string ToString()
        {
            return IdGenerator.Format((Created - IdGenerator.InServiceDate).Ticks, RandomPart, string.Empty);
        }

        /// <summary>
        /// One line for each field, its name and value.
        /// </summary>
        public string ShowFields()
        {
            return string.Format("Created: {0:O}{1}RandomPart: {2}", Created, Environment.NewLine, RandomPart);
        }
    }
}
