using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using System;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// Edit form of a user (UsersUC); User is the stored entity when IsSuccess. The user's security
    /// profiles are checked against the current level before the user is stored.
    /// </summary>
    internal class UserForm : EntityEditForm<Users>
    {
        public UserForm(GlobalUserControl.FormMode mode, Users ent, EntityUserControl<Users> uc)
            : base(mode, ent, uc)
        {
            loadedPass = Entity.pass;
        }

        // The grid shows the stored MD5 hash of the PIN; a PIN typed over it is stored hashed,
        // as sign-in compares hashes.
        string loadedPass;

        public Users User => Entity;

        /// <summary>
        /// A user whose security profiles (in or out) weigh more than the current level may only be
        /// edited or given with the "secpro_bo_users_higherlevel" permission, looked up for the given
        /// register, job and user (each null for the current one). Shows why and returns false when
        /// refused. The profiles may be unloaded proxies (the screen's edit hands the user as read
        /// again from the database), so their weights are read from the database.
        /// </summary>
        public static bool ValidateUserSecurityProfiles(GlobalUserControl.FormMode mode, Users user, SecProfiles secProfileIn, SecProfiles secProfileOut,
            CashRegisters cashRegister, UserJobs userjobs, Users currentUser)
        {
            int level = Math.Max(SecProfiles.Get(null, secProfileIn.GetId())?.displayweight ?? 0, SecProfiles.Get(null, secProfileOut.GetId())?.displayweight ?? 0);
            if (level <= DbVars.CurrentLevel || AppSetts.HasLevelCurrents("secpro_bo_users_higherlevel", cashRegister, userjobs, currentUser))
                return true;
            MessageBox.Show("'" + user?.name + "' has a higher security level than yours.", "Users", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public override bool Save()
        {
            if (Entity.pass != loadedPass && !string.IsNullOrEmpty(Entity.pass))
                loadedPass = Entity.pass = HashHelper.MD5Hash(Entity.pass.Trim());
            return ValidateUserSecurityProfiles(Mode, Entity, Entity.secprofile_in, Entity.secprofile_out, null, null, null) && base.Save();
        }
    }
}
