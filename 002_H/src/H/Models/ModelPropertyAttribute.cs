/*
 * Attribute recording a DatabaseObjectType, which is Table when built without arguments and is
 * parsed by member name when a string is given.
 */
namespace H.Models
{
    /// <summary>
    /// Defines the <see cref="ModelPropertyAttribute" />
    /// </summary>
    public class ModelPropertyAttribute : System.Attribute
    {
        /// <summary>
        /// Gets or sets the DatabaseObjectType
        /// </summary>
        private DatabaseObjectType databaseObjectType;
        public DatabaseObjectType DatabaseObjectType
        {
            get
            {
                return this.databaseObjectType;
            }
            set
            {
                this.databaseObjectType = value;
            }
        }

        public ModelPropertyAttribute()
        {
            this.DatabaseObjectType = DatabaseObjectType.Table;
        }

        public ModelPropertyAttribute(string databaseObjectType)
        {
            // Enum.Parse matches the text against member names case-sensitively and also accepts
            // numeric strings. A null string throws ArgumentNullException and an unknown name
            // throws ArgumentException, at the point the attribute is instantiated.
            this.DatabaseObjectType = (DatabaseObjectType)System.Enum.Parse(typeof(DatabaseObjectType), databaseObjectType);
        }
    }
}
