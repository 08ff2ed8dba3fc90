/*
 * Gives each new component a free name made from its type name. Only names of letters, digits and
 * underscores that do not start with a digit are accepted.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;

namespace GUIs.Raw.Host
{
    /// <summary>
    /// Names new components after their type, e.g. tableCtrl1, tableCtrl2.
    /// </summary>
    internal class NameCreationService : INameCreationService
    {
        public string CreateName(IContainer container, Type dataType)
        {
            string baseName = char.ToLower(dataType.Name[0]) + dataType.Name.Substring(1);
            int i = 1;
            // Counts up from 1 until the container has no component of that name. With tableCtrl1
            // and tableCtrl2 taken the result is tableCtrl3; with no container it is always 1.
            while (container != null && container.Components[baseName + i] != null)
                i++;
            return baseName + i;
        }

        public bool IsValidName(string name)
        {
            return !string.IsNullOrEmpty(name) && !char.IsDigit(name[0]) && name.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        public void ValidateName(string name)
        {
            if (!IsValidName(name))
                throw new ArgumentException("Invalid name: " + name);
        }
    }
}
