using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;

namespace lanviNix
{
    /// <summary>
    /// Detects which .NET Framework is installed by reading the NDP setup keys under
    /// HKEY_LOCAL_MACHINE in the 32-bit registry view. GetValue reads one named value for a version
    /// family. GetVersion turns the v4 Release number into a Version member through descending
    /// thresholds. GetVersionText tries 4.5 and later first, then the 3.5, 3.0 and 2.0 keys, and
    /// returns the first one found. VersionCheck compares the detected member numerically.
    /// </summary>
    public class CsWindow
    {

        /// <summary>.NETFrameworkバージョンの取得</summary>
        public class FrameWork
        {
            /// <summary>
            /// The value kind.
            /// </summary>
            public enum ValueKind
            {

                /// <summary>
                /// The release.
                /// </summary>
                Release,
                /// <summary>
                /// The version.
                /// </summary>
                Version
            }

            /// <summary>.NETFrameworkパージョン</summary>
            public enum Version
            {
                /// <summary>古いバージョンを検出できなかったとき</summary>
                v4_5down = 0,
                /// <summary>
                /// The values rise with the version, which VersionCheck relies on when it compares
                /// members with &gt;=.
                /// </summary>
                v4_5_0 = 450,
                v4_5_1 = 451,
                v4_5_2 = 452,
                v4_6_0 = 460,
                v4_6_1 = 461,
                v4_6_2 = 462,
                v4_7_0 = 470,
                v4_7_1 = 471,
                v4_7_2 = 472,
                v4_8_0 = 480,

                //3.5以下はReleaseが取れない可能性あり

                v3_5_0 = 350,
                v3_0_0 = 300,
                v2_5_0 = 250

            }
            /// <summary>検査対象.NETFrameworkバージョンを指定した場合、正しいevelを取得する</summary>
            public static object GetValue(ValueKind kind = ValueKind.Version, Version ver = Version.v4_5_0)
            {

                // Stays null when the subkey or the value is missing.
                object result = null;

                // The immediately invoked lambda picks the subkey. Every 4.x member, including
                // v4_5down, maps to v4\Full.
                string dotNet = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\" +
                    new Func<string>
                        (() =>
                        {
                            switch (ver)
                            {
                                case Version.v2_5_0:
                                    {
                                        return "v2.0.50727\\";
                                    }
                                case Version.v3_0_0:
                                    {
                                        return "v3.0\\";
                                    }
                                case Version.v3_5_0:
                                    {
                                        return "v3.5\\";
                                    }
                                default:
                                    {
                                        //~v4.5.0
                                        return "v4\\Full\\";
                                    }
                            }
                        })
                        .Invoke();


                // The 32-bit view is requested explicitly, so the same view is read whatever the
                // bitness of the process.
                using (RegistryKey registryKey =
                    RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(dotNet))
                {
                    if (registryKey != null)
                    {
                        // kind.ToString() gives "Release" or "Version", which is the registry
                        // value name read.
                        result = registryKey.GetValue(kind.ToString());
                    }
                }

                return result;
            }

            /// <summary>
            /// Gets the version.
            /// </summary>
            /// <returns>Version.</returns>
            public static Version GetVersion()
            {
                Version result = Version.v4_5down;

                // A missing Release value leaves the result at v4_5down.
                object value = GetValue(ValueKind.Release, Version.v4_5_0);

                if (value != null)
                {
                    // Conversions.ToInteger converts the boxed registry value to an int before the
                    // threshold lookup.
                    result = GetVersion(Conversions.ToInteger(value));
                }

                return result;
            }

            /// <summary>
            /// Gets the version text.
            /// </summary>
            /// <param name="returnShortText">if set to <c>true</c> [return short text].</param>
            /// <returns>System.String.</returns>
            public static string GetVersionText(bool returnShortText = false)
            {
                // Reads the Version value of one family, giving "" when it is absent.
                Func<Version, string> func_Version = new Func<Version, string>((Version ver) =>
                {
                    object value = GetValue(ValueKind.Version, ver);
                    return value == null ? "" : value.ToString();
                });

                // Probes the newest family first, so the first family that has data decides the
                // text.
                foreach (Version version in new Version[] { Version.v4_5_0, Version.v3_5_0, Version.v3_0_0, Version.v2_5_0 })
                {
                    if (version == Version.v4_5_0)
                    {
                        Version thisVersion = GetVersion();
                        if (thisVersion == Version.v4_5down)
                        {
                            continue;
                        }

                        // For 4.5 and later the enum name is returned with dots, so v4_7_2 becomes
                        // "v4.7.2". returnShortText does not affect this branch.
                        return thisVersion.ToString().Replace("_", ".");
                    }

                    string ret = func_Version(version);

                    // An empty result moves on to the next family. If no family has a value, the
                    // method returns null.
                    if (ret != "")
                    {
                        if (returnShortText)
                        {
                            ret = VersionMake(ret);
                        }

                        return ret;
                    }
                }
                return null;
            }

            /// <summary>
            /// Versions the check.
            /// </summary>
            /// <param name="version">The version.</param>
            /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
            public static bool VersionCheck(Version version)
            {
                Version nowVersion = GetVersion();
                // Compares numerically. A detected v4_7_2 (472) against v4_6_1 (461) returns true.
                // v4_5down (0) is below every other member.
                return nowVersion >= version;
            }

            /// <summary>
            /// Versions the make.
            /// </summary>
            /// <param name="Version">The version.</param>
            /// <returns>System.String.</returns>
            private static string VersionMake(string Version)
            {
                // Shortens a dotted version string to the major part, the minor part and the first
                // digit of the third part. For example, "3.5.30729.4926" becomes "v3.5.3".
                string[] vSplit = Strings.Split(Version, ".");

                string ver_major = vSplit[0];
                string ver_minor = modCommon.get(vSplit, 1)?.Trim();
                string ver_rev = Strings.Left(modCommon.get(vSplit, 2), 1)?.Trim();

                string minor = string.IsNullOrEmpty(ver_minor) ? "" : $".{ver_minor}";
                // Appends the third part only when a minor part exists.
                string rev = string.IsNullOrEmpty(ver_minor) || string.IsNullOrEmpty(ver_rev) ? "" : $".{ver_rev}";

                return $"v{ver_major}{minor}{rev}";
            }

            /// <summary>
            /// Gets the version.
            /// </summary>
            /// <param name="releaseKey">The release key.</param>
            /// <returns>Version.</returns>
            private static Version GetVersion(int releaseKey)
            {
                // Checks thresholds from highest down, so the first match wins. For example,
                // 461814 is below 528040 but at least 461808, which gives v4_7_2.
                if (releaseKey >= 528040)
                    return Version.v4_8_0;

                if (releaseKey >= 461808)
                    return Version.v4_7_2;

                if (releaseKey >= 461308)
                    return Version.v4_7_1;

                if (releaseKey >= 460798)
                    return Version.v4_7_0;

                if (releaseKey >= 394802)
                    return Version.v4_6_2;

                if (releaseKey >= 394254)
                    return Version.v4_6_1;

                if (releaseKey >= 393295)
                    return Version.v4_6_0;

                if (releaseKey >= 379893)
                    return Version.v4_5_2;

                if (releaseKey >= 378675)
                    return Version.v4_5_1;

                if (releaseKey >= 378389)
                    return Version.v4_5_0;

                // This code should never execute. A non-null release key should mean
                // that 4.5 or later is installed.
                return Version.v4_5down;
            }

        }

    }
}
