using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels
{
    /// <summary>
    /// Plain edit form behind the screens' New/Edit/Duplicate buttons: a property grid over the
    /// entity the caller hands it (a new one when it hands none, a copy without id for DUPLICATE),
    /// stored on SAVE through the screen's ApplyEditForm, i.e. the entity's own Save/Update and
    /// its validation. IsSuccess tells the caller whether the entity was stored.
    /// </summary>
    internal class EntityEditForm<T> : Forms.DialogForm where T : BaseEntity<T>
    {
        public bool IsSuccess;
        public T Entity { get; private set; }
        protected readonly GlobalUserControl.FormMode Mode;
        readonly EntityUserControl<T> Uc;

        public EntityEditForm(GlobalUserControl.FormMode mode, T ent, EntityUserControl<T> uc)
            : base(uc != null ? uc.GetFormTitle(mode, BaseEntity<T>.ClassName) : mode + " " + BaseEntity<T>.ClassName, new Size(640, 720))
        {
            Mode = mode;
            Uc = uc;
            if (ent == null)
                ent = (T)Activator.CreateInstance(typeof(T), true);
            else if (mode.IsFormModeDuplicate())
                ent = ent.ShallowCopyNoId();
            Entity = ent;

            var grid = new PropertyGrid() { Name = "pgEntity", Dock = DockStyle.Fill, SelectedObject = Entity, ToolbarVisible = false };
            AcceptButton = AddOkCancel("&SAVE", (s, e) => Save(), grid);
        }

        /// <summary>
        /// Stores the entity; a refusal (the validation's message is shown by ApplyEditForm)
        /// leaves the form open.
        /// </summary>
        public virtual bool Save()
        {
            try
            {
                IsSuccess = Uc != null ? Uc.ApplyEditForm(null, Mode, Entity)
                    : (Mode.IsFormModeEdit() ? Entity.Update() : Entity.Save()).IsOk();
                if (IsSuccess)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
            return IsSuccess;
        }
    }
}
