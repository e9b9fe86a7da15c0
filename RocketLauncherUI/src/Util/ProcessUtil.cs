using System;
using System.Diagnostics;
using System.Management;

namespace RocketLauncher.UI.Util
{
    public static class ProcessUtil
    {
        /// <summary>
        /// The process that started the process with id pid, read from WMI (Win32_Process
        /// ParentProcessId). Returns null when there is none or it has already exited.
        /// </summary>
        public static Process getParentProcess(int pid)
        {
            string query = "SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = " + pid;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            {
                foreach (ManagementObject item in searcher.Get())
                {
                    int parentId = Convert.ToInt32(item["ParentProcessId"]);
                    try
                    {
                        return Process.GetProcessById(parentId);
                    }
                    catch (ArgumentException)
                    {
                        // No process runs with that id any more.
                        return null;
                    }
                }
            }

            return null;
        }
    }
}
