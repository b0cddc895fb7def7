// Stand-in for the part of WPF's System.Printing that AllPrint calls (absent in Mono): the local print
// server's default or named queue and its jobs, read from the CUPS spooler through libcups. Called
// members only.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Printing
{
    [Flags]
    public enum PrintJobStatus
    {
        None = 0, Paused = 1, Error = 2, Deleting = 4, Spooling = 8, Printing = 16, Offline = 32,
        PaperOut = 64, Printed = 128, Deleted = 256, Blocked = 512, UserIntervention = 1024,
        Restarted = 2048, Completed = 4096, Retained = 8192
    }

    public abstract class PrintSystemObject
    {
        public virtual void Refresh() { }
    }

    public class PrintServer : PrintSystemObject
    {
        /// <summary>The CUPS destination of this name.</summary>
        public PrintQueue GetPrintQueue(string printQueueName)
        {
            return new PrintQueue(printQueueName);
        }
    }

    public class LocalPrintServer : PrintServer
    {
        /// <summary>The CUPS default destination.</summary>
        public PrintQueue DefaultPrintQueue
        {
            get
            {
                IntPtr name = Cups.cupsGetDefault();
                if (name == IntPtr.Zero) throw new InvalidOperationException("no default printer");
                return new PrintQueue(Marshal.PtrToStringAnsi(name));
            }
        }
    }

    public class PrintQueue : PrintSystemObject
    {
        private readonly string m_name;
        private List<PrintSystemJobInfo> m_jobs = new List<PrintSystemJobInfo>();

        internal PrintQueue(string name) { m_name = name; Refresh(); }

        /// <summary>Reads the queue's active jobs from CUPS.</summary>
        public override void Refresh()
        {
            List<PrintSystemJobInfo> jobs = new List<PrintSystemJobInfo>();
            IntPtr p;
            int n = Cups.cupsGetJobs(out p, m_name, 0, 0);
            for (int i = 0; i < n; i++)
            {
                Cups.cups_job_t j = (Cups.cups_job_t)Marshal.PtrToStructure(
                    new IntPtr(p.ToInt64() + i * Marshal.SizeOf(typeof(Cups.cups_job_t))), typeof(Cups.cups_job_t));
                // This stub only ever reports Printing, Paused or Spooling, derived from the CUPS
                // job state, while the real PrintQueue's jobs can also report flags such as Error,
                // Printed or Completed.
                PrintJobStatus status = j.state == 5 ? PrintJobStatus.Printing
                                      : j.state == 4 || j.state == 6 ? PrintJobStatus.Paused : PrintJobStatus.Spooling;
                jobs.Add(new PrintSystemJobInfo(j.id, Marshal.PtrToStringAnsi(j.title), Marshal.PtrToStringAnsi(j.user), status));
            }
            if (n > 0) Cups.cupsFreeJobs(n, p);
            m_jobs = jobs;
        }

        public PrintJobInfoCollection GetPrintJobInfoCollection()
        {
            return new PrintJobInfoCollection(m_jobs);
        }

        /// <summary>The job with this id; a job that has left the queue throws, as the real one does.</summary>
        public PrintSystemJobInfo GetJob(int jobId)
        {
            Refresh();
            foreach (PrintSystemJobInfo j in m_jobs)
                if (j.JobIdentifier == jobId) return j;
            throw new InvalidOperationException("job " + jobId + " not found");
        }
    }

    internal static class Cups
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct cups_job_t
        {
            public int id;
            public IntPtr dest, title, user, format;
            public int state, size, priority;
            public long completed_time, creation_time, processing_time;
        }
        [DllImport("libcups.so.2")]
        internal static extern IntPtr cupsGetDefault();
        /// <summary>myjobs 0, whichjobs 0 = active jobs</summary>
        [DllImport("libcups.so.2")]
        internal static extern int cupsGetJobs(out IntPtr jobs, string name, int myjobs, int whichjobs);
        [DllImport("libcups.so.2")]
        internal static extern void cupsFreeJobs(int n, IntPtr jobs);
    }

    public class PrintSystemJobInfo : PrintSystemObject
    {
        internal PrintSystemJobInfo(int id, string name, string user, PrintJobStatus status)
        {
            JobIdentifier = id;
            JobName = name;
            Submitter = user;
            JobStatus = status;
        }
        /// <summary>
        /// The values are fixed when the queue reads the job, and Refresh keeps the empty base
        /// body, unlike the real PrintSystemJobInfo, whose Refresh reads the job's state again.
        /// </summary>
        public int JobIdentifier { get; private set; }
        public string JobName { get; private set; }
        public string Submitter { get; private set; }
        public PrintJobStatus JobStatus { get; private set; }
    }

    public class PrintJobInfoCollection : PrintSystemObject, IEnumerable<PrintSystemJobInfo>
    {
        private readonly List<PrintSystemJobInfo> m_jobs;
        internal PrintJobInfoCollection(List<PrintSystemJobInfo> jobs) { m_jobs = jobs; }
        public IEnumerator<PrintSystemJobInfo> GetEnumerator() { return m_jobs.GetEnumerator(); }
        Collections.IEnumerator Collections.IEnumerable.GetEnumerator() { return m_jobs.GetEnumerator(); }
    }
}
