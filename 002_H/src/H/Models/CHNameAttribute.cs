/*
 * Attribute that holds a display name, fixed by its constructor and allowed on any kind of code
 * element.
 */
using System;

namespace H.Models
{
    /// <summary>
    /// 中文显示名
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CHNameAttribute : Attribute
    {
        public string Name { get; private set; }

        public CHNameAttribute(string name)
        {
            this.Name = name;
        }
    }
}
