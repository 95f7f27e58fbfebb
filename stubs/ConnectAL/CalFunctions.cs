// Stand-in for the CAL connectivity layer and the target devices behind it, which can't be had
// here. The connected targets come from the environment variable CAL_TARGETS, entries separated
// by ';', each "name:uid" (for example "Emulator:EMU1;Board:B2"); a target's CAL id is its
// 1-based position. Installed features are kept in memory, and applet starts and stops are
// written to standard output. Every call answers 0 for success, nonzero otherwise.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ConnectAL.Interop
{
    public static class CalFunctions
    {
        private const int c_nErrUnknownTarget = 1;
        private static HashSet<string> setInstalledFeatures = new HashSet<string>();

        public static int Initialize()
        {
            return 0;
        }

        public static int Uninitialize()
        {
            setInstalledFeatures.Clear();
            return 0;
        }

        public static int GetConnectedTargets(ref IntPtr ptrIds, ref uint nCount)
        {
            string[] sArrTargets = readTargets();
            if (ptrIds == IntPtr.Zero)
            {
                nCount = (uint)sArrTargets.Length;
                return 0;
            }
            nCount = Math.Min(nCount, (uint)sArrTargets.Length);
            for (int i = 0; i < nCount; i++)
                Marshal.WriteInt32(ptrIds, i * sizeof(int), i + 1);
            return 0;
        }

        public static int GetTargetName(uint nId, IntPtr ptrBuffer, ref uint nLength)
        {
            return copyTargetField(nId, 0, ptrBuffer, ref nLength);
        }

        public static int GetTargetUniqueIdentifier(uint nId, IntPtr ptrBuffer, ref uint nLength)
        {
            return copyTargetField(nId, 1, ptrBuffer, ref nLength);
        }

        public static int IsFeatureInstalled(uint nId, string sFeature, ref bool bInstalled, string sLocation)
        {
            string sUid = getTargetField(nId, 1);
            if (sUid == null)
                return c_nErrUnknownTarget;
            bInstalled = setInstalledFeatures.Contains(sUid + "|" + sFeature);
            return 0;
        }

        public static int InstallFeature(uint nId, string sFeature, string sLocation)
        {
            string sUid = getTargetField(nId, 1);
            if (sUid == null)
                return c_nErrUnknownTarget;
            setInstalledFeatures.Add(sUid + "|" + sFeature);
            return 0;
        }

        public static int StopApplet(uint nId, uint nClassId)
        {
            string sUid = getTargetField(nId, 1);
            if (sUid == null)
                return c_nErrUnknownTarget;
            Console.WriteLine("CAL: stop applet " + nClassId + " on " + sUid);
            return 0;
        }

        public static int StartApplet(uint nId, uint nClassId, string sConfig, int nDeployArgs)
        {
            string sUid = getTargetField(nId, 1);
            if (sUid == null)
                return c_nErrUnknownTarget;
            Console.WriteLine("CAL: start applet " + nClassId + " on " + sUid + " with config \"" + sConfig + "\"");
            return 0;
        }

        private static string[] readTargets()
        {
            string sTargets = Environment.GetEnvironmentVariable("CAL_TARGETS") ?? "";
            return sTargets.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // Field 0 is the name and field 1 the uid of the target with this CAL id; null when no
        // connected target has that id.
        private static string getTargetField(uint nId, int nField)
        {
            string[] sArrTargets = readTargets();
            if (nId < 1 || nId > sArrTargets.Length)
                return null;
            string[] sArrParts = sArrTargets[nId - 1].Split(new char[] { ':' }, 2);
            return nField < sArrParts.Length ? sArrParts[nField] : "";
        }

        private static int copyTargetField(uint nId, int nField, IntPtr ptrBuffer, ref uint nLength)
        {
            string sValue = getTargetField(nId, nField);
            if (sValue == null)
                return c_nErrUnknownTarget;
            if (ptrBuffer == IntPtr.Zero)
            {
                nLength = (uint)sValue.Length;
                return 0;
            }
            nLength = Math.Min(nLength, (uint)sValue.Length);
            for (int i = 0; i < nLength; i++)
                Marshal.WriteByte(ptrBuffer, i, (byte)sValue[i]);
            return 0;
        }
    }
}
