/*
 * Stores a fixed number of pairs of byte-array IDs, one volume ID and one snap ID per pair, for a
 * backup document. SetDeviceIDCnt must first run with a positive count to allocate the pairs.
 * SetNextVolID and SetNextSnapID then fill the pairs front to back, each with its own cursor, so
 * the nth volume ID and the nth snap ID land in the same pair. The getters hand back copies of
 * stored IDs. A bad index, an unset slot or a caught exception gives null or false instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValvoRa
{
    public class DeviceIDPair
    {
        public byte[] volID;      //replica volume to recover
        public byte[] snapID;     //apparent(source) device(volume or remote lun) to recover from

        ~DeviceIDPair()
        {
            volID = null;
            snapID = null;
        }
    }

    public class DeviceIDsInBackupDoc  //A class to hold IDs for the device pairs in a mounted backup doc xml
    {
        private int deviceIDCnt;        //Number of Device IDs in deviceIDArr 
        private int volIndex;           //volID array index. incremented every time SetNextVolID succeeds
        private int snapIndex;          //snapID array index. incremented every time SetNextSnapID succeeds
		private DeviceIDPair[] deviceIDArr; //device ID array

        ~DeviceIDsInBackupDoc()
        {
            deviceIDArr = null;
        }

        public void SetDeviceIDCnt(int cnt)
        {
            if (cnt > 0)
            {
                deviceIDCnt = cnt;
                // Each slot gets an empty pair, so the setters can assign its fields without a
                // null check. volIndex and snapIndex are not touched here; only the branch below
                // sets them back to 0.
                deviceIDArr = new DeviceIDPair[cnt];
                for (int i = 0; i < cnt; i++)
                    deviceIDArr[i] = new DeviceIDPair();
            }
            else
            {
                // A count of zero or less clears the pairs, the count and both cursors, leaving
                // the object as it was before the first allocation.
                for (int i = 0; i < deviceIDCnt; i++)
                    deviceIDArr[i] = null;
                deviceIDCnt = 0;
                volIndex = 0;
                snapIndex = 0;
                deviceIDArr = null;
            }
        }

        public int GetDeviceIDCnt()
        {
            return deviceIDCnt;
        }

        public bool SetNextVolID(byte[] volID, int volIDLen)
        {
            try
            {
                // The length may be at most the source array's, so an ID that fills the whole
                // buffer is kept too.
                if (deviceIDArr != null && volIndex < deviceIDArr.Length && volIDLen <= volID.Length)
                {
                    // Only the first volIDLen bytes are copied, into a new array of exactly that
                    // size, so a 16-byte buffer with volIDLen 8 stores 8 bytes. A null buffer or a
                    // negative length throws, and the catch turns that into false.
                    deviceIDArr[volIndex].volID = new byte[volIDLen];
                    Array.Copy(volID, deviceIDArr[volIndex].volID, volIDLen);
                    // The cursor advances only on success, so once the array is full every further
                    // call returns false; with a count of 2, the third call fails.
                    volIndex++;
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("EqlUtils.SetNextVolID > Exception caught. " + e.ToString());
                return false;
            }
        }

        public bool SetNextSnapID(byte[] snapID, int snapIDLen)
        {
            try
            {
                // Same length rule and separate cursor as SetNextVolID.
                if (deviceIDArr != null && snapIndex < deviceIDArr.Length && snapIDLen <= snapID.Length)
                {
                    // snapIndex moves independently of volIndex, so volume and snap IDs can be
                    // added in any interleaving as long as each sequence is in pair order.
                    deviceIDArr[snapIndex].snapID = new byte[snapIDLen];
                    Array.Copy(snapID, deviceIDArr[snapIndex].snapID, snapIDLen);
                    snapIndex++;
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("EqlUtils.SetNextSnapID > Exception caught. " + e.ToString());
                return false;
            }
        }

        public byte[] GetVolID(int index)
        {
            try
            {
                // An index outside the array yields null, either from this check or from the
                // exception caught below.
                if (deviceIDArr == null || index > deviceIDArr.Length)
                    return null;
                if (deviceIDArr[index].volID == null)
                    return null;
                else
                {
                    // A fresh copy is returned, so callers cannot change the stored ID through the
                    // result.
                    byte[] barr = new byte[deviceIDArr[index].volID.Length];
                    deviceIDArr[index].volID.CopyTo(barr, 0);
                    return barr;
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("Exception caught in GetVolID " + e.ToString());
                return null;
            }
        }

        public byte[] GetSnapID(int index)
        {
            try
            {
                // Same lookup and copy as GetVolID, applied to the snap ID of the pair.
                if (deviceIDArr == null || index > deviceIDArr.Length)
                    return null;
                if (deviceIDArr[index].snapID == null)
                    return null;
                else
                {
                    byte[] barr = new byte[deviceIDArr[index].snapID.Length];
                    deviceIDArr[index].snapID.CopyTo(barr, 0);
                    return barr;
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("Exception caught in GetSnapID " + e.ToString());
                return null;
            }
        }
    }
}
