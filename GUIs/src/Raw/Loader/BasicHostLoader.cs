using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace GUIs.Raw.Loader
{
    /// <summary>
    /// Loads a designer from an XML layout file, or starts a new one from a root type, and writes the
    /// designed components back as XML: one Object element per component, nested as the controls are,
    /// holding the properties that differ from their defaults as invariant strings.
    /// </summary>
    public class BasicHostLoader : BasicDesignerLoader
    {
        private readonly Type _rootType;
        private string _fileName;
        private string _code;

        public BasicHostLoader(Type rootType)
        {
            _rootType = rootType;
        }

        public BasicHostLoader(string fileName)
        {
            _fileName = fileName;
        }

        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            if (_rootType != null)
            {
                LoaderHost.CreateComponent(_rootType);
                return;
            }

            _code = File.ReadAllText(_fileName);
            // an empty file is a floor with no layout yet: it starts as an empty user control
            if (string.IsNullOrWhiteSpace(_code))
            {
                LoaderHost.CreateComponent(typeof(UserControl));
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_code);
            ReadObject(doc.DocumentElement, null);
        }

        protected override void PerformFlush(IDesignerSerializationManager serializationManager)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(WriteObject(doc, LoaderHost.RootComponent));
            _code = doc.OuterXml;
        }

        /// <summary>
        /// The XML of the last load or flush.
        /// </summary>
        public string GetCode()
        {
            return _code;
        }

        /// <summary>
        /// Marks the document changed so the next Flush writes it again.
        /// </summary>
        public void SetModified()
        {
            Modified = true;
        }

        /// <summary>
        /// Writes the layout to its file; asks for the file when forceFilePrompt or none is known.
        /// </summary>
        public void Save(bool forceFilePrompt)
        {
            if (forceFilePrompt || _fileName == null)
            {
                SaveFileDialog dlg = new SaveFileDialog { DefaultExt = "xml", Filter = "Xml Files|*.xml" };
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                _fileName = dlg.FileName;
            }

            SetModified();
            Flush();
            File.WriteAllText(_fileName, _code);
        }

        private void ReadObject(XmlElement element, Control parent)
        {
            Type type = LoaderHost.GetType(element.GetAttribute("type"));
            IComponent component = LoaderHost.CreateComponent(type, element.GetAttribute("name"));
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(component);

            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                if (child.Name == "Property")
                {
                    PropertyDescriptor prop = props[child.GetAttribute("name")];
                    prop?.SetValue(component, prop.Converter.ConvertFromInvariantString(child.InnerText));
                }
                else if (child.Name == "Object")
                    ReadObject(child, component as Control);
            }

            if (parent != null && component is Control control)
                parent.Controls.Add(control);
        }

        private XmlElement WriteObject(XmlDocument doc, IComponent component)
        {
            Type type = component.GetType();
            XmlElement element = doc.CreateElement("Object");
            element.SetAttribute("type", type.FullName + ", " + type.Assembly.GetName().Name);
            element.SetAttribute("name", component.Site.Name);

            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(component))
            {
                // the name is the site name above; only plain values that convert to and from text are kept
                if (prop.Name == "Name" || prop.IsReadOnly || prop.DesignTimeOnly
                    || prop.SerializationVisibility != DesignerSerializationVisibility.Visible || !prop.ShouldSerializeValue(component)
                    || !prop.Converter.CanConvertTo(typeof(string)) || !prop.Converter.CanConvertFrom(typeof(string)))
                    continue;

                XmlElement propElement = doc.CreateElement("Property");
                propElement.SetAttribute("name", prop.Name);
                propElement.InnerText = prop.Converter.ConvertToInvariantString(prop.GetValue(component));
                element.AppendChild(propElement);
            }

            if (component is Control control)
                foreach (Control child in control.Controls)
                    if (child.Site != null && child.Site.Container == LoaderHost.Container)
                        element.AppendChild(WriteObject(doc, child));

            return element;
        }
    }
}
