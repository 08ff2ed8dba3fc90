/*
 * Serves IToolboxService from a docked list box. Every added item joins one flat list shown by its
 * DisplayName, and the list's selection is the tool handed to the designer. Each category and host
 * overload forwards to its plain version. Serializing wraps an item in a DataObject and
 * deserializing reads it back by type; IsToolboxItem and both IsSupported overloads rely on that
 * as well.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace GUIs.Raw.Toolbox
{
    /// <summary>
    /// The designer's toolbox service: a list of toolbox items, the selected one is the tool the
    /// designer creates next. Items travel to the designer by drag and drop in a DataObject.
    /// Categories and creators are not kept.
    /// </summary>
    public class Toolbox : UserControl, IToolboxService
    {
        private readonly ListBox listTools;

        public IDesignerHost DesignerHost { get; set; }

        public string SelectedCategory { get; set; }

        public Toolbox()
        {
            // With IntegralHeight off, the docked list fills its height exactly instead of
            // shrinking to a whole number of rows.
            listTools = new ListBox { Dock = DockStyle.Fill, DisplayMember = "DisplayName", IntegralHeight = false };
            Controls.Add(listTools);
        }

        public void InitializeToolbox()
        {
            listTools.Items.Clear();
        }

        public CategoryNameCollection CategoryNames
        {
            get { return new CategoryNameCollection(new string[0]); }
        }

        public void AddToolboxItem(ToolboxItem toolboxItem)
        {
            // Adding the same item twice lists it twice, and RemoveToolboxItem then removes only
            // one occurrence.
            listTools.Items.Add(toolboxItem);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            AddToolboxItem(toolboxItem);
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
        {
            AddToolboxItem(toolboxItem);
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
        {
            AddToolboxItem(toolboxItem);
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
            listTools.Items.Remove(toolboxItem);
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
            RemoveToolboxItem(toolboxItem);
        }

        public ToolboxItemCollection GetToolboxItems()
        {
            // Returns a snapshot array, so items added later do not appear in a collection that
            // was already returned.
            return new ToolboxItemCollection(listTools.Items.Cast<ToolboxItem>().ToArray());
        }

        public ToolboxItemCollection GetToolboxItems(string category)
        {
            return GetToolboxItems();
        }

        public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
        {
            return GetToolboxItems();
        }

        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
        {
            return GetToolboxItems();
        }

        public ToolboxItem GetSelectedToolboxItem()
        {
            // Null when nothing is selected, which tells the designer that no tool is active.
            return listTools.SelectedItem as ToolboxItem;
        }

        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
        {
            return GetSelectedToolboxItem();
        }

        public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
            listTools.SelectedItem = toolboxItem;
        }

        public void SelectedToolboxItemUsed()
        {
            // The selection is cleared once the designer has created the tool's component, so the
            // next click on the surface does not create another one.
            listTools.SelectedItem = null;
        }

        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            return new DataObject(toolboxItem);
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            // Anything that is not an IDataObject, or that holds no ToolboxItem, gives null.
            return (serializedObject as IDataObject)?.GetData(typeof(ToolboxItem)) as ToolboxItem;
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host)
        {
            return DeserializeToolboxItem(serializedObject);
        }

        public bool IsToolboxItem(object serializedObject)
        {
            // Decided by a full deserialization, so any data object that carries a ToolboxItem
            // counts.
            return DeserializeToolboxItem(serializedObject) != null;
        }

        public bool IsToolboxItem(object serializedObject, IDesignerHost host)
        {
            return IsToolboxItem(serializedObject);
        }

        public bool IsSupported(object serializedObject, IDesignerHost host)
        {
            return IsToolboxItem(serializedObject);
        }

        public bool IsSupported(object serializedObject, ICollection filterAttributes)
        {
            return IsToolboxItem(serializedObject);
        }

        public bool SetCursor()
        {
            // Returning false leaves the cursor to the designer.
            return false;
        }

        /// <summary>
        /// Explicit because UserControl already has a public Refresh with the same signature. This
        /// one repaints only the list.
        /// </summary>
        void IToolboxService.Refresh()
        {
            listTools.Refresh();
        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {
        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
        {
        }

        public void RemoveCreator(string format)
        {
        }

        public void RemoveCreator(string format, IDesignerHost host)
        {
        }
    }
}
