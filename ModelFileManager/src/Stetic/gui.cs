/*
 * Gui.Initialize, called from MainWindow.Build, only records a one-time flag and ignores its
 * widget, and GetActionGroup returns null for every type or name.
 */
using System;
using Gtk;
using Gdk;
using GLib;

namespace Stetic {
    internal class Gui {
        private static bool initialized = false;
        public Gui()
        {
        }
        internal static void Initialize (Gtk.Widget iconRenderer) {
            if (!initialized) {
                initialized = true;
                return;
            }
        }
    }
    internal class ActionGroups {
        
        public ActionGroups ()
        {
        }
        
        public static Gtk.ActionGroup GetActionGroup (System.Type type)
        {
            // The type overload forwards the type's full name, so both overloads give the same
            // result.
            return GetActionGroup (type.FullName);
        }
        
        public static Gtk.ActionGroup GetActionGroup (string name)
        {
            return null;
        }
    }
}
