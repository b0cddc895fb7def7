using System;
using System.IO;
using System.Linq;
using CALVITRA.AllPrint;
using CALVITRA.Print.JobCtl;
using Xunit;

namespace AllPrint3.Tests
{
    /// <summary>Printing: the command line start, the file check and the copy loops of PrintCtl.</summary>
    public class PrintTests : FolderTest
    {

        [Fact]
        public void CommandLinePrintsFilesAndAFolderOnTheNamedPrinter()
        {
            string[] docs = Program.Docs(dir, tag + "a.txt", tag + "b.txt");
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            Program.Docs(Path.Combine(dir, "sub"), tag + "c.txt");
            // A settings file of its own, given through /ini, maps txt to the print command for
            // this run.
            File.WriteAllText(Path.Combine(dir, "other.xml"), "<?xml version=\"1.0\" standalone=\"yes\"?><AllPrint><Link><Exten>txt</Exten><PrintCmd>"
                + System.Security.SecurityElement.Escape(Program.PrintCommand) + "</PrintCmd><EditCmd /></Link></AllPrint>");
            // "sub" is a folder, so its c file must print as well. RunExe gives -1 if the run
            // passes its 2-minute limit.
            Assert.Equal(0, Program.RunExe(dir, "/p", tag + "a.txt", tag + "b.txt", "sub", "/printer", "AllPrint2", "/nomsg", "/ini", "other.xml"));
            foreach (string n in new[] { "a", "b", "c" })
            {
                string job = Path.GetFileName(Assert.Single(Program.Printed(tag + n + ".txt", 1)));
                // The spool file name starts with the job id before the first '-'. lpstat -W all
                // also lists finished jobs as "queue-id ", and the trailing space keeps id 12 from
                // matching 123.
                Assert.Contains("AllPrint2-" + job.Split('-')[0] + " ", Program.Lpstat("-W all -o AllPrint2"));
            }
        }

        [Fact]
        public void CommandLinePrintsEveryEntryOfAList()
        {
            string[] docs = Program.Docs(dir, tag + "a.txt", tag + "b.txt");
            // The list holds full paths, one per line.
            File.WriteAllText(Path.Combine(dir, "l.lst"), docs[0] + "\n" + docs[1] + "\n");
            File.WriteAllText(Path.Combine(dir, "other.xml"), "<?xml version=\"1.0\" standalone=\"yes\"?><AllPrint><Link><Exten>txt</Exten><PrintCmd>"
                + System.Security.SecurityElement.Escape(Program.PrintCommand) + "</PrintCmd><EditCmd /></Link></AllPrint>");
            Assert.Equal(0, Program.RunExe(dir, "/p", "-L", "l.lst", "/nomsg", "/ini", "other.xml"));
            Assert.Single(Program.Printed(tag + "a.txt", 1));
            Assert.Single(Program.Printed(tag + "b.txt", 1));
        }

        [Fact]
        public void FileCheckAppliesExtensionFilterThenLinkCommand()
        {
            string[] docs = Program.Docs(dir, "a.txt", "b.csv");
            FileInfoList.FileInformation fi = new FileInfoList.FileInformation();
            Program.Settings("<Document><ExtenFilter>csv</ExtenFilter></Document>");
            object[] args = { docs[0], fi };
            // With only csv in the filter, a.txt is refused even though txt has a link command.
            Assert.False((bool)Program.Call(typeof(Startup), "CheckFile", args));
            Program.Settings();
            args = new object[] { docs[0], fi };
            Assert.True((bool)Program.Call(typeof(Startup), "CheckFile", args));
            Assert.Equal(docs[0], ((FileInfoList.FileInformation)args[1]).FileName);
            args = new object[] { docs[1], fi };
            // b.csv has no link command in the default settings, so it is refused.
            Assert.False((bool)Program.Call(typeof(Startup), "CheckFile", args));
        }

        [Fact]
        public void CancelInTheProgressWindowStopsTheRestOfTheJob()
        {
            // PrintInterval 1 leaves time between documents for the timer to press Cancel before
            // the last one starts.
            Program.Settings("<Other><PrintInterval>1</PrintInterval></Other>");
            string[] docs = Program.Docs(dir, tag + "a.txt", tag + "b.txt", tag + "c.txt");
            // A Forms timer ticks only while messages are pumped, so this relies on PrintOut's
            // progress window running the message loop.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (o, e) =>
            {
                // Cancels once the first document has started (the progress bar has moved past its first step).
                System.Windows.Forms.Form f = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(x => x.Text.StartsWith("印刷中"));
                if (f == null || f.Controls.OfType<System.Windows.Forms.ProgressBar>().Single().Value < 2) return;
                t.Stop();
                f.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
            };
            bool result;
            using (PrintCtl pc = new PrintCtl(null))
            {
                pc.PrinterName = "AllPrint";
                foreach (string d in docs) pc.ArrayFile.Add(FileInfoList.GetFileInfo(d));
                t.Start();
                result = pc.PrintOut();
            }
            // A cancelled job counts as a failure.
            Assert.False(result);
            Assert.Single(Program.Printed(tag + "a.txt", 1));
            // Only 3 s are spent waiting for c, since this checks that it is absent.
            Assert.Empty(Program.Printed(tag + "c.txt", 1, 3));
        }

        [Fact]
        public void ADocumentGoneBeforePrintingStopsTheJobAsAFailure()
        {
            Program.Settings();
            string[] docs = Program.Docs(dir, tag + "a.txt");
            using (PrintCtl pc = new PrintCtl(null))
            {
                pc.PrinterName = "AllPrint";
                pc.ArrayFile.Add(FileInfoList.GetFileInfo(docs[0]));
                // Deleted after being listed, so only the print step finds it gone.
                File.Delete(docs[0]);
                Assert.False(pc.PrintOut());
            }
        }

        static void Lp(params string[] args)
        {
            // Each argument is quoted so that file names with spaces stay one argument.
            Program.Run("lp", string.Join(" ", args.Select(a => "\"" + a + "\"")));
        }

        [Fact]
        public void JobListReadsEveryJobOfTheQueueAndCancelsThem()
        {
            string[] docs = Program.Docs(dir, tag + "a.txt", tag + "b.txt");
            // -H hold keeps the jobs queued so GetJobList sees them. -t sets the title that
            // pDocument is compared with.
            foreach (string d in docs) Lp("-d", "AllPrint2", "-H", "hold", "-t", Path.GetFileName(d), d);
            using (JobCtl jc = new JobCtl("AllPrint2"))
            {
                // Only this test's jobs are kept, because other jobs may still sit in AllPrint2.
                JobCtl.JOB_INFO_2[] jobs = jc.GetJobList().Where(j => j.pDocument.StartsWith(tag)).ToArray();
                Assert.Equal(new[] { tag + "a.txt", tag + "b.txt" }, jobs.Select(j => j.pDocument));
                Assert.All(jobs, j => Assert.Equal(DateTime.UtcNow.Year, (int)j.Submitted.wYear));
                Assert.All(jobs, j => Assert.True(jc.DeleteJob(j.JobId)));
            }
            Assert.DoesNotContain(tag, Program.Lpstat("-o AllPrint2"));
        }

        [Fact]
        public void WatchingGoesOnAfterTheQueueEmptiesAndRefusesAPrinterAlreadyOpen()
        {
            string[] docs = Program.Docs(dir, tag + "a.txt");
            using (PrinterWatch pw = new PrinterWatch())
            {
                bool added = false;
                pw.AddJob += (j, t) => added = true;
                pw.UserId = Environment.UserName;
                pw.JobName = tag + "a.txt";
                Assert.True(pw.StartWatch("AllPrint2"));
                Lp("-d", "AllPrint2", "-t", tag + "a.txt", docs[0]);
                Program.Printed(tag + "a.txt", 1);
                // Waits for the job to leave the queue, then 1 s more so the watch thread has seen
                // an empty queue. It must still be running after that.
                for (int i = 0; i < 100 && Program.Lpstat("-o AllPrint2").Contains(tag); i++) System.Threading.Thread.Sleep(100);
                System.Threading.Thread.Sleep(1000);
                Assert.True(added);
                Assert.True(Program.Field<System.Threading.Thread>(pw, "m_trWatch").IsAlive);
                pw.StopWatch();
            }
            using (PrinterWatch pw = new PrinterWatch())
            {
                // With the printer already opened, StartWatch refuses and WatchFlg stays false.
                pw.OpenPrinter("AllPrint2");
                Assert.False(pw.StartWatch("AllPrint2"));
                Assert.False(pw.WatchFlg);
            }
        }

        [Theory]
        [InlineData(true, "a,b,a,b")]
        [InlineData(false, "a,a,b,b")]
        public void CopiesRepeatTheListOrEachDocument(bool perList, string order)
        {
            // Copies true repeats the whole list for each copy (a,b,a,b). False repeats each
            // document in place (a,a,b,b).
            Program.Settings("<Document><Copies>" + perList.ToString().ToLower() + "</Copies></Document>");
            string[] docs = Program.Docs(dir, tag + "a.txt", tag + "b.txt");
            using (PrintCtl pc = new PrintCtl(null))
            {
                pc.Copies = 2;
                pc.PrinterName = "AllPrint";
                foreach (string d in docs) pc.ArrayFile.Add(FileInfoList.GetFileInfo(d));
                pc.PrintOut();
            }
            // Jobs are ordered by the numeric id before the first '-', which is submission order.
            // Parsing keeps 10 after 9.
            string[] jobs = Program.Printed(tag + "a.txt", 2, 30).Concat(Program.Printed(tag + "b.txt", 2, 30))
                .OrderBy(f => int.Parse(Path.GetFileName(f).Split('-')[0]))
                .Select(f => f.EndsWith("a.txt") ? "a" : "b").ToArray();
            Assert.Equal(order, string.Join(",", jobs));
        }
    }
}
