/*
 * Base control for on-screen keyboards: derived keyboards register their modifier keys through
 * SetFlagButtons and wire key Click events to these handlers. Shift, Alt and CapsLock are toggles
 * whose setters color the registered keys green when on and white when off. A normal key press
 * picks one of the key's four texts from those states, raises OnUserKeyPressed with it, then
 * clears Shift and Alt while CapsLock stays. When AppSetts.CapsLock_Remember is set, CapsLock is
 * restored on load and stored on each toggle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;

namespace GUIs.Keyboard.Touch {
	public class TKeyboardBase : UserControl {
		public EventHandler<TKeyboardEventArgs> OnUserKeyPressed = null;
		
		#region Funzioni
		TKeyboardKey tKeyShift1 = null;
		TKeyboardKey tKeyShift2 = null;
		TKeyboardKey tKeyCapslock = null;
		TKeyboardKey tKeyAlt1 = null;
		TKeyboardKey tKeyAlt2 = null;
		/// <summary>
		/// Any argument may be null; the setters then skip that key. Call it before OnLoad, because
		/// restoring CapsLock there recolors only an already registered key.
		/// </summary>
		protected void SetFlagButtons(TKeyboardKey s1, TKeyboardKey s2, TKeyboardKey cl, TKeyboardKey a1, TKeyboardKey a2) {
			tKeyShift1 = s1;
			tKeyShift2 = s2;
			tKeyCapslock = cl;
			tKeyAlt1 = a1;
			tKeyAlt2 = a2;
		}

		protected override void OnLoad(EventArgs e) {
			//Ripristino stato Caps?
			if (AppSetts.CapsLock_Remember) {
				//Ripristino stato capslock
				IsCapslockOn = Counters.CrCapsLock;
			}
			base.OnLoad(e);
		}
		#endregion


		#region Stati Flags
		private bool _IsShiftOn = false;
		private bool IsShiftOn {
			get {
				return _IsShiftOn;
			}
			set {
				if (tKeyShift1 != null) {
					tKeyShift1.ForeColor = value ? Color.Green : Color.White;
				}
				if (tKeyShift2 != null) {
					tKeyShift2.ForeColor = value ? Color.Green : Color.White;
				}
				_IsShiftOn = value;
			}
		}

		private bool _IsCapslockOn = false;
		private bool IsCapslockOn {
			get {
				return _IsCapslockOn;
			}
			set {
				if (tKeyCapslock != null) {
					tKeyCapslock.ForeColor = value ? Color.Green : Color.White;
				}
				_IsCapslockOn = value;
			}
		}

		private bool _IsAltOn = false;
		private bool IsAltOn {
			get {
				return _IsAltOn;
			}
			set {
				if (tKeyAlt1 != null) {
					tKeyAlt1.ForeColor = value ? Color.Green : Color.White;
				}
				if (tKeyAlt2 != null) {
					tKeyAlt2.ForeColor = value ? Color.Green : Color.White;
				}
				_IsAltOn = value;
			}
		}
		#endregion

		#region Events
		public void tKey0_Click(object sender, EventArgs e) {
			try {
				TKeyboardKey b = sender as TKeyboardKey;
				if (b == null) return;
				// Modifier keys return here without raising the event and without clearing Shift
				// or Alt.
				if (b.IsShift) return;
				if (b.IsCapslook) return;
				if (b.IsAlt) return;

				//Lancio evento
				if (OnUserKeyPressed != null) {
					string keyPressed = null;
					// CapsLock selects the shifted text just like Shift; for example, CapsLock on
					// with Alt on yields TextKeySA.
					if (IsShiftOn || IsCapslockOn) {
						if (IsAltOn) {
							keyPressed = b.TextKeySA;
						} else {
							keyPressed = b.TextKeyS;
						}
					} else {
						if (IsAltOn) {
							keyPressed = b.TextKeyA;
						} else {
							keyPressed = b.TextKey;
						}
					}
					OnUserKeyPressed(this, new TKeyboardEventArgs(keyPressed));
				}
				//reset
				IsShiftOn = false;
				IsAltOn = false;
			} catch (Exception ex) {
				// Exceptions, including those thrown by subscribers, are logged instead of
				// reaching the caller.
				TraceHelper.Ex(ex, typeof(TKeyboardBase), false, false);
			}
		}

		protected void tKeyShift_Click(object sender, EventArgs e) {
			IsShiftOn = !IsShiftOn;
		}

		protected void tKeyAlt_Click(object sender, EventArgs e) {
			IsAltOn = !IsAltOn;
		}

		protected void tKeyCapslock_Click(object sender, EventArgs e) {
			IsCapslockOn = !IsCapslockOn;
			try {
				//Memorizzazione stato Caps?
				if (AppSetts.CapsLock_Remember) {
					// Storage failures are swallowed, so the shown CapsLock state can differ from
					// the stored one.
					Counters.CrCapsLock = IsCapslockOn;
				}
			} catch {
			}
		}
		#endregion

	}



	public class TKeyboardEventArgs : EventArgs {
		public string keyPressed;
		public TKeyboardEventArgs(string keyPressed) {
			this.keyPressed = keyPressed;
		}
	}
}
