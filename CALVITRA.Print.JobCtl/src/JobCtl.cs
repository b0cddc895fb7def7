using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CALVITRA.CLib;

namespace CALVITRA.Print.JobCtl
{
    /// <summary>
    /// Printer Job Control
    /// </summary>
    public class JobCtl
        : CALVITRA.CLib.PrinterBase //提供原始資料印表Raw Copy功能
    {
        //
        //... Import DLL
        //
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool /*BOOL*/ EnumJobs(
            IntPtr /*HANDLE*/ hPrinter,
            Int32 /*DWORD*/ FirstJob,
            Int32 /*DWORD*/ NoJobs,
            Int32 /*DWORD*/ Level,
            IntPtr /*LPBYTE*/ pJob,
            Int32 /*DWORD*/ cbBuf,
            out Int32 /*LPDWORD*/ pcbNeeded,
            out Int32 /*LPDWORD*/ pcReturned
        );

        /// <summary>
        /// SetJob is used only with the job-control commands defined below. No job-info structure
        /// is ever passed to it.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool /*BOOL*/ SetJob(
            IntPtr /*HANDLE*/ hPrinter,
            Int32 /*DWORD*/ JobId,
            Int32 /*DWORD*/ Level,
            IntPtr /*LPBYTE*/ pJob,
            Int32 /*DWORD*/ Command
        );

        //
        //... Const
        //
        /// <summary>
        /// Maximum length, in characters, including the null terminator, of the device name
        /// </summary>
        private const Int32 CCHDEVICENAME = 32; //The number of characters in the string name

        /// <summary>
        /// Maximum length, in characters, including the null terminator, of the paper size name.
        /// </summary>
        private const Int32 CCHFORMNAME = 32; //The number of characters in the string name

        /// <summary>
        /// This flag specifies that a job is to be paused. If this value is used, paper currently being printed is printed in its entirety before the job is actually paused
        /// </summary>
        private const Int32 JOB_CONTROL_PAUSE = 1;
        /// <summary>
        /// This flag specifies that a job is to be resumed
        /// </summary>
        private const Int32 JOB_CONTROL_RESUME = 2;
        /// <summary>
        /// This flag specifies that a job is to be deleted. A spooled job is deleted after it has been sent to the printing device
        /// </summary>
        private const Int32 JOB_CONTROL_CANCEL = 3;
        /// <summary>
        /// This flag specifies that a job is to be restarted
        /// </summary>
        private const Int32 JOB_CONTROL_RESTART = 4;
        /// <summary>
        /// This flag specifies that a job is to be removed from the print spooler
        /// </summary>
        private const Int32 JOB_CONTROL_DELETE = 5;

        /// <summary>
        /// Open PrinterBase
        /// </summary>
        private bool /*BOOL*/ m_blnOpen = false;

        #region Struct
        /// <summary>
        /// JOB_INFO_2是Win32系統下實現列印作業管理的API結構。
        /// 1.  JobId 列印作業時，OS(Operating System)給予Printjob的唯一辨別的Number。
        /// 2.  pPrinterName 在Print Server上被print job使用的Printer name。
        /// 3.  pMachineName 建立Printjob的OS Machine name。
        /// 4.  pUserName 列印作業時，OS(Operating System)中登錄者(User name)。
        /// 5.  pDocument 由列印工作執行應用程序生成的列印工作文檔名。
        /// 6.  pNotifyName OS(Operating System)登錄者(User name)。
        /// 7.  pDatatype OS驅動程序將資料傳送給Print Server(e.g., RAW or EMF)所使用的資料格式。
        /// 8.  pPrintProcessor Printer所使用的Print Processor name。
        /// 9.  pParameters 指定Printjob的Parameter。Printjob可忽略這個字串。
        /// 10. pDriverName Printjob所被handle的Printer Driver名稱。
        /// 11. pDevMode Printjob的裝置模式(device mode)。若要接受現存的裝置模式(device mode)，將其設為NULL。
        /// 12. pStatus Printjob的狀態(Status)，若是Printjob正常，將其設為NULL。
        /// 13. pSecurityDescriptor 當Printjob被保護時，定義其Printjob的登錄者(Print job's owner)。
        /// 14. Status 由JOB_STATUS列舉(Enumerate)定義Print job的作用狀態。
        /// 15. Priority Print job的優先順序。
        /// 16. Position Print queue的Printjob位置。
        /// 17. StartTime Printjob被允許開始列印的時間。
        /// 18. UntilTime Printjob被允許結束的時間。
        /// 19. TotalPages Printjob中所需要印出總頁面數。
        /// 20. Size Printjob的大小。
        /// 21. Submitted Printjob被提交的時間(應用程式的系統時間)。
        /// 22. Time Printjob目前開始到現在印出所用的時間。
        /// 23. PagesPrinted Print job目前印出的總頁數。
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct JOB_INFO_2
        {
            public Int32 /*DWORD*/ JobId;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pPrinterName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pMachineName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pUserName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pDocument;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pNotifyName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pDatatype;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pPrintProcessor;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pParameters;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pDriverName;
            public IntPtr /*DEVMODE*/ pDevMode;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pStatus;
            public IntPtr /*PSECURITY_DESCRIPTOR*/ pSecurityDescriptor;
            public Int32 /*DWORD*/ Status;
            public Int32 /*DWORD*/ Priority;
            public Int32 /*DWORD*/ Position;
            public Int32 /*DWORD*/ StartTime;
            public Int32 /*DWORD*/ UntilTime;
            public Int32 /*DWORD*/ TotalPages;
            public Int32 /*DWORD*/ Size;
            /// <summary>
            /// This is a native SYSTEMTIME held inline in the record, not a pointer: 16 bytes in
            /// a 32-bit and a 64-bit process alike.
            /// </summary>
            public SYSTEMTIME Submitted;
            public Int32 /*DWORD*/ time;
            public Int32 /*DWORD*/ PagesPrinted;
        }

        /// <summary>
        /// SYSTEMTIME: eight WORDs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public UInt16 wYear;
            public UInt16 wMonth;
            public UInt16 wDayOfWeek;
            public UInt16 wDay;
            public UInt16 wHour;
            public UInt16 wMinute;
            public UInt16 wSecond;
            public UInt16 wMilliseconds;
        }
        #endregion

        /// <summary>
        /// Initial Class
        /// </summary>
        /// <param name="p_strPrinterName">Printer Name</param>
        public JobCtl(string p_strPrinterName)
        {
            // A null, empty or whitespace-only name falls back to the base class's no-argument
            // OpenPrinter.
            if (p_strPrinterName == null || p_strPrinterName.Trim().Length == 0)
            {
                m_blnOpen = base.OpenPrinter();
            }
            else
            {
                m_blnOpen = base.OpenPrinter(p_strPrinterName);
            }
        }

        /// <summary>
        /// Initail Class Instance
        /// </summary>
        /// <param name="p_hPrinter">Printer Handle</param>
        public JobCtl(IntPtr p_hPrinter)
        {
            // A zero handle leaves m_blnOpen false, so every later call returns null or false. A
            // nonzero handle is stored without any check that it is valid.
            if (p_hPrinter != IntPtr.Zero)
            {
                m_hPrinter = p_hPrinter;
                m_blnOpen = true;
            }
        }

        /// <summary>
        /// Close Printer
        /// </summary>
        /// <param name="p_blnClose">Close Printer Functions</param>
        public void Dispose(bool p_blnClose)
        {
            // Base disposal runs only when true is passed. With false, a handle supplied through
            // the constructor stays with the caller.
            if (p_blnClose)
            {
                base.Dispose();
            }
        }

        /// <summary>
        /// Get Job List
        /// </summary>
        /// <returns></returns>
        public JOB_INFO_2[] GetJobList()
        {
            // A printer that was not opened yields null, not an empty array, so callers must check
            // for null.
            if (!m_blnOpen)
            {
                return null;
            }

            //
            //... 宣告變數
            //
            JOB_INFO_2[] jobs = null;

            IntPtr hPrinter = base.PrinterHandle;
            IntPtr pBuffer = IntPtr.Zero;
            Int32 cbBuf = 0;
            Int32 cbNeeded = 0;
            Int32 cReturned = 0;

            // The first call passes a null buffer of size 0 only to learn the byte count in
            // cbNeeded. It fails by design and its result is ignored.
            Boolean fResult = EnumJobs(
                hPrinter,
                0, 99,
                2, pBuffer, 0,
                out cbNeeded, out cReturned
            );

            // An empty queue can report cbNeeded as 0. In that case no buffer is allocated and
            // null is returned, the same as for a closed printer.
            if (cbNeeded > 0)
            {
                pBuffer = Marshal.AllocHGlobal(cbNeeded);
                cbBuf = cbNeeded;

                // Only this second call's result is trusted. If the queue grew between the two
                // calls the buffer can be too small, the call fails and null is returned.
                fResult = EnumJobs(
                    hPrinter,
                    0, 99,
                    2, pBuffer, cbBuf,
                    out cbNeeded, out cReturned
                );

                //寫入Struct資料
                if (fResult)
                {
                    jobs = new JOB_INFO_2[cReturned];

                    IntPtr p = pBuffer;
                    for (Int32 ix = 0; ix < cReturned; ix++)
                    {
                        // PtrToStructure copies the strings into managed memory, so the records
                        // stay usable after the buffer below is freed.
                        jobs[ix] = (JOB_INFO_2)Marshal.PtrToStructure(p, typeof(JOB_INFO_2));
                        // Each entry is Marshal.SizeOf(JOB_INFO_2) bytes apart, so the fields must
                        // match the native layout exactly. Adding, removing or reordering a field
                        // shifts every entry after the first.
                        p = new IntPtr(p.ToInt64() + Marshal.SizeOf(typeof(JOB_INFO_2)));
                    }
                }

                // The buffer is freed on both the success and the failure path. An exception while
                // reading the entries would skip this line and leak the buffer.
                Marshal.FreeHGlobal(pBuffer);
            }

            return jobs;
        }

        /// <summary>
        /// Delete Print Job by Job Name
        /// </summary>
        /// <param name="p_JobName">Job Name</param>
        /// <returns>Successfully or failed</returns>
        public bool /*BOOL*/ DeleteJob(/*HANDLE*/ string p_JobName)
        {
            if (!m_blnOpen)
            {
                return /*FALSE*/false;
            }

            //
            //... Get Job List
            //
            JOB_INFO_2[] jobs = GetJobList();
            // -1 marks "not found". Valid job ids are never negative here, because the id overload
            // also rejects them.
            Int32 iJobId = -1;
            for (Int32 ix = 0; jobs != null && ix < jobs.Length; ix++)
            {
                // The match is ordinal and case-sensitive on the document name. Only the first job
                // with that name is cancelled, even if several share it.
                if (String.Equals(jobs[ix].pDocument, p_JobName))
                {
                    iJobId = jobs[ix].JobId;
                    break;
                }
            }

            // No matching document, or an empty or null job list, is reported as failure without
            // calling the spooler.
            if (iJobId < 0)
            {
                return /*FALSE*/false;
            }

            return DeleteJob(iJobId);
        }

        /// <summary>
        /// Delete Print Job
        /// </summary>
        /// <param name="p_iJobId">Job ID</param>
        /// <returns>Successfully or failed</returns>
        public bool /*BOOL*/ DeleteJob(/*HANDLE*/ Int32 p_iJobId)
        {
            if (!m_blnOpen)
            {
                return /*FALSE*/false;
            }

            if (p_iJobId < 0)
            {
                return /*FALSE*/false;
            }

            IntPtr hPrinter = base.PrinterHandle;
            // Level 0 with a null job pointer sends only the command. JOB_CONTROL_CANCEL (3) is
            // used here, not JOB_CONTROL_DELETE (5). On failure the native error is available
            // through Marshal.GetLastWin32Error because SetLastError is true.
            Boolean fResult = SetJob(hPrinter, p_iJobId, 0, IntPtr.Zero, JOB_CONTROL_CANCEL);
            return fResult;
        }
    }
}
