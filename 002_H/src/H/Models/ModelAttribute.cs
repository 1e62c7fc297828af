/*
 * Attribute holding one string, ModelCode, which is set either through its property or through the
 * one-argument constructor.
 */
namespace H.Models
{
    using System;

    /// <summary>
    /// Defines the <see cref="ModelAttribute" />
    /// </summary>
    public class ModelAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the ModelCode
        /// </summary>
        private string modelCode;
        public string ModelCode
        {
            get
            {
                return this.modelCode;
            }
            set
            {
                this.modelCode = value;
            }

        }

        /// <summary>
        /// The parameterless form leaves ModelCode null until the property is assigned.
        /// </summary>
        public ModelAttribute()
        {
        }

        public ModelAttribute(string modelCode)
        {
            this.ModelCode = modelCode;
        }

        public ModelAttribute(string user, string modelCode)
        {

        }

        public ModelAttribute(string catalog, string user, string modelCode)
        {

        }
    }
}
