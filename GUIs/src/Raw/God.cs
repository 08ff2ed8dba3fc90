using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using StandardDataDb.Entities;

namespace GUIs.Raw
{
    /// <summary>
    /// Builds the runtime control of a floor (FlexPanels) from the layout XML that the floor designer
    /// saves (GUIs.Raw.Loader.BasicHostLoader): one Object element per control, nested as the
    /// controls are, with their properties as invariant strings.
    /// </summary>
    public static class God
    {
        /// <summary>
        /// The floor's control, or null when the floor is not a user control or its layout can't be
        /// read. A floor with no layout yet is an empty user control.
        /// </summary>
        public static Control FlexPanelToControl(FlexPanels flexPanel)
        {
            if (flexPanel == null || !flexPanel.IsUserControl)
                return null;
            try
            {
                string code = Encoding.UTF8.GetString(flexPanel.ctrldata ?? new byte[] { });
                if (string.IsNullOrWhiteSpace(code))
                    return new UserControl();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(code);
                return ReadObject(doc.DocumentElement);
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(God));
                return null;
            }
        }

        private static Control ReadObject(XmlElement element)
        {
            Type type = Type.GetType(element.GetAttribute("type"), true);
            Control control = (Control)Activator.CreateInstance(type);
            control.Name = element.GetAttribute("name");
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(control);
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                if (child.Name == "Property")
                {
                    PropertyDescriptor prop = props[child.GetAttribute("name")];
                    prop?.SetValue(control, prop.Converter.ConvertFromInvariantString(child.InnerText));
                }
                else if (child.Name == "Object")
                    control.Controls.Add(ReadObject(child));
            }
            return control;
        }
    }
}
