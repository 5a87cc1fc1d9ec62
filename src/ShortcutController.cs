/*
 * Wraps a Windows Script Host shortcut object through late binding. The constructor creates
 * WScript.Shell, calls its CreateShortcut with the given file name and keeps the returned object.
 * Each property reads or writes the same-named member of that object by name at run time. Changes
 * stay in memory until Save writes them to the file. Dispose releases both COM objects, after
 * which the instance must not be used.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace lanviNix {

    public class ShortcutController {
        private readonly object shell;
        private readonly object shortcut;

        public ShortcutController(string fileName) {
            // Resolves WScript.Shell by ProgID at run time (CreateObject: Mono's GetTypeFromProgID
            // throws); it fails if Windows Script Host is not registered.
            shell = RuntimeHelpers.GetObjectValue ( Microsoft.VisualBasic.Interaction.CreateObject ( "WScript.Shell" ) );

            object[] Arguments = new object[1] {
                fileName
            };

            // array and Arguments are the same array, so a value LateGet copies back into
            // Arguments[0] can be read through array[0].
            object[] array = Arguments;
            bool[] argumentsCopyBack = new bool[1] {
                true
            };

            object arg = NewLateBinding.LateGet ( shell, null, "CreateShortcut", Arguments, null, null, argumentsCopyBack );

            if (argumentsCopyBack[0]) {
                fileName = (string)Microsoft.VisualBasic.CompilerServices.Conversions.ChangeType ( RuntimeHelpers.GetObjectValue ( array[0] ), typeof ( string ) );
            }

            // Every property and Save act on this object, not on shell.
            shortcut = RuntimeHelpers.GetObjectValue ( arg );
        }

        public string TargetPath {

            get {
                return Conversions.ToString ( NewLateBinding.LateGet ( shortcut, null, "TargetPath", new object[0], null, null, null ) );
            }

            set {
                // Member names are resolved only at run time, so a misspelt name fails when the
                // setter runs, not at compile time.
                NewLateBinding.LateSetComplex ( shortcut, null, "TargetPath", new object[] { value }, null, null, false, true );
            }
        }


        public string Description {

            get {
                return Conversions.ToString ( NewLateBinding.LateGet ( shortcut, null, "Description", new object[0], null, null, null ) );
            }

            set {
                NewLateBinding.LateSetComplex ( shortcut, null, "Description", new object[] { value }, null, null, false, true );
            }
        }


        public string Hotkey {

            get {
                return Conversions.ToString ( NewLateBinding.LateGet ( shortcut, null, "Hotkey", new object[0], null, null, null ) );
            }

            set {
                NewLateBinding.LateSetComplex ( shortcut, null, "Hotkey", new object[] { value }, null, null, false, true );
            }
        }


        public string WorkingDirectory {

            get {
                return Conversions.ToString ( NewLateBinding.LateGet ( shortcut, null, "WorkingDirectory", new object[0], null, null, null ) );
            }

            set {
                NewLateBinding.LateSetComplex ( shortcut, null, "WorkingDirectory", new object[] { value }, null, null, false, true );
            }
        }


        public string Arguments {

            get {
                return Conversions.ToString ( NewLateBinding.LateGet ( shortcut, null, "Arguments", new object[0], null, null, null ) );
            }

            set {
                NewLateBinding.LateSetComplex ( shortcut, null, "Arguments", new object[] { value }, null, null, false, true );
            }
        }

        /// <summary>
        /// Writes all pending property changes to the .lnk path passed to the constructor.
        /// </summary>
        public void Save() {
            NewLateBinding.LateCall ( shortcut, null, "Save", new object[0], null, null, null, true );
        }

        /// <summary>
        /// The class does not implement IDisposable, so a using block will not call this; it must
        /// be called explicitly once the shortcut is saved.
        /// </summary>
        public void Dispose() {
            _ = Marshal.ReleaseComObject ( RuntimeHelpers.GetObjectValue ( shell ) );
            _ = Marshal.ReleaseComObject ( RuntimeHelpers.GetObjectValue ( shortcut ) );
        }

    }

}
