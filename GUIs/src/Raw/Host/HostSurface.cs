using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace GUIs.Raw.Host
{
    /// <summary>
    /// A design surface with the services a form designer needs on top of the framework's own:
    /// component names, menu commands (cut, copy, paste, align...), copy serialization and undo.
    /// The selection is shown in the PropertyGrid service of the parent provider, if there is one.
    /// </summary>
    public class HostSurface : DesignSurface
    {
        public DesignerLoader Loader { get; set; }

        public HostSurface(IServiceProvider parentProvider) : base(parentProvider)
        {
            ServiceContainer.AddService(typeof(INameCreationService), new NameCreationService());
            ServiceContainer.AddService(typeof(IMenuCommandService), new MenuCommandService(this));
            ServiceContainer.AddService(typeof(ComponentSerializationService), new CodeDomComponentSerializationService(this));
            ServiceContainer.AddService(typeof(IDesignerSerializationService), new DesignerSerializationService(this));
            ServiceContainer.AddService(typeof(UndoEngine), new HostUndoEngine(this));

            ((ISelectionService)GetService(typeof(ISelectionService))).SelectionChanged += Selection_SelectionChanged;
        }

        public void Undo()
        {
            ((HostUndoEngine)GetService(typeof(UndoEngine))).Undo();
        }

        public void Redo()
        {
            ((HostUndoEngine)GetService(typeof(UndoEngine))).Redo();
        }

        private void Selection_SelectionChanged(object sender, EventArgs e)
        {
            if (GetService(typeof(PropertyGrid)) is PropertyGrid grid)
            {
                ICollection selected = ((ISelectionService)sender).GetSelectedComponents();
                object[] objects = new object[selected.Count];
                selected.CopyTo(objects, 0);
                grid.SelectedObjects = objects;
            }
        }
    }
}
