/*
 * Static events that let any part of the program announce and listen for user actions (login,
 * logout, clock in or out, cash drawer assignment), a database reload, and connection state
 * changes. Each On method raises its event only when it has subscribers. Handlers are held
 * statically until they unsubscribe. DbFactory.ConnectionHandle raises the four connection events
 * with a null sender and null arguments.
 */
using System;

namespace StandardDataDb {
   public class DbEvents {
      public static event EventHandler UserLogin;
      public static void OnUserLogin(object sender, EventArgs e) => UserLogin?.Invoke(sender, e);
      public static event EventHandler UserLogout;
      public static void OnUserLogout(object sender, EventArgs e) => UserLogout?.Invoke(sender, e);
      public static event EventHandler UserClockInOut;
      public static void OnUserClockInOut(object sender, EventArgs e) => UserClockInOut?.Invoke(sender, e);
      public static event EventHandler UserAssignCashDrawer;
      public static void OnUserAssignCashDrawer(object sender, EventArgs e) => UserAssignCashDrawer?.Invoke(sender, e);
      public static event EventHandler ReloadDatabase;
      public static void OnReloadDatabase(object sender, EventArgs e) => ReloadDatabase?.Invoke(sender, e);
      public static event EventHandler ConnectionLost;
      public static void OnConnectionLost(object sender, EventArgs e) => ConnectionLost?.Invoke(sender, e);
      public static event EventHandler ConnectionStillLost;
      public static void OnConnectionStillLost(object sender, EventArgs e) => ConnectionStillLost?.Invoke(sender, e);
      public static event EventHandler ConnectionBack;
      public static void OnConnectionBack(object sender, EventArgs e) => ConnectionBack?.Invoke(sender, e);
      public static event EventHandler ConnectionChecked;
      public static void OnConnectionChecked(object sender, EventArgs e) => ConnectionChecked?.Invoke(sender, e);
   }
}
