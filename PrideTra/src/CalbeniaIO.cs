/*
 * WriteToFile and ReadFromFile wrap single attempts, TryWriteToFile and TryReadFromFile, in loops
 * that sleep one second after each failed try. Each attempt opens its file with FileShare.None, so
 * threads or processes using the same file exclude one another and the loser retries. Experiment
 * and its worker handlers start four background workers that append to and then read one shared
 * file on staggered delays.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.ComponentModel;


namespace PrideTra
{
    /// <summary>
    /// File helpers working inside a Calbenia folder under the TEMP directory, retrying while a
    /// file is in use.
    /// </summary>
    public static class CalbeniaIO
    {
        /// <summary>
        /// Used by the overloads without maxAttempts.
        /// </summary>
        const int defaultMaxAttempts = 10;

        public static bool WriteToFile(string text, string fileName, FileMode fileMode)
        {
            return WriteToFile(text, fileName, fileMode, defaultMaxAttempts);
        }

        public static bool WriteToFile(string text, string fileName, FileMode fileMode, int maxAttempts)
        {
            int attempt = 0;
            while (TryWriteToFile(text, fileName, fileMode) == false)
            {
                ++attempt;
                // A negative maxAttempts never meets this test, so the loop retries until a write
                // succeeds. With maxAttempts 10, the 11th failure sets attempt to 11, which
                // exceeds 10, so the method gives up after ten one-second sleeps.
                if (attempt > maxAttempts && maxAttempts >= 0)
                {
                    MessageBox.Show("Gave up on append to file");
                    return false;
                }
                Thread.Sleep(1000);
            }
            return true;
        }


        static bool TryWriteToFile(string text, string fileName, FileMode fileMode)
        {
            try
            {
                FileStream logFileStream = null;
                StreamWriter fileWriter = null;

                // An exception while building the path, for instance when TEMP is unset and
                // GetEnvironmentVariable returns null, is caught by the outer catch and returns
                // false without a message box.
                String path = CalbeniaIO.GetCalbeniaDirectory() + "/" + fileName; //utilize TEMP directory

                // The open uses FileShare.None, so while another thread or process holds the file
                // File.Open throws and the caller's loop tries again.
                try
                {
                    if (!System.IO.Directory.Exists(CalbeniaIO.GetCalbeniaDirectory()))
                        System.IO.Directory.CreateDirectory(CalbeniaIO.GetCalbeniaDirectory());

                    Thread.Sleep(250);

                    // open the stream and write the text to it.
                    logFileStream = File.Open(path, fileMode, FileAccess.Write, FileShare.None);
                    fileWriter = new StreamWriter(logFileStream);

                    fileWriter.WriteLine(text);
                }
                catch (Exception ex)
                {
                    // Every failure in the inner try shows its message and closes whatever was
                    // opened, so a file held for several retries shows a message box on each one.
                    MessageBox.Show(ex.Message);
                    if (fileWriter != null)
                        fileWriter.Close();
                    if (logFileStream != null)
                        logFileStream.Close();
                    return false;
                }

                if (fileWriter != null)
                    fileWriter.Close();
                if (logFileStream != null)
                    logFileStream.Close();    //method waits on stream closing
                

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            
        }

        /// <summary>
        /// Opening for read-write with no sharing succeeds only when nobody else has the file open;
        /// any IOException, including a missing file, is reported as locked.
        /// </summary>
        static bool FileIsLocked(string filePath)
        {
            FileStream fileStream = null;

            try
            {
                fileStream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }

            return false;
        }

        /// <summary>
        /// Worker 1 appends at once, workers 2 and 3 after 2 and 3 seconds, and worker 4 reads the
        /// file after 4 seconds, so the writes and the read contend for the same file.
        /// </summary>
        public static void Experiment()
        {
            BackgroundWorker worker1 = new BackgroundWorker();
            worker1.DoWork += new DoWorkEventHandler(w1_DoWork);
            BackgroundWorker worker2 = new BackgroundWorker();
            worker2.DoWork += new DoWorkEventHandler(w2_DoWork);
            
            
            BackgroundWorker worker3 = new BackgroundWorker();
            worker3.DoWork += new DoWorkEventHandler(w3_DoWork);
            BackgroundWorker worker4 = new BackgroundWorker();
            worker4.DoWork += new DoWorkEventHandler(w4_DoWork);

            worker1.RunWorkerAsync();
            worker2.RunWorkerAsync();

            worker3.RunWorkerAsync();
            worker4.RunWorkerAsync();
            
        }

        public static FileStream ReadFromFile(string fileName, bool leaveFileStreamOpen, out string result)
        {
            return ReadFromFile(fileName, leaveFileStreamOpen, out result, defaultMaxAttempts);
        }

        public static FileStream ReadFromFile(string fileName, bool leaveFileStreamOpen, out string result, int maxAttempts)
        {
            int attempt = 0;
            FileStream fileStream = null;
            // A null stream means failure; a non-null one means success even if it is already
            // closed. Giving up follows the same counting as WriteToFile.
            while ((fileStream = TryReadFromFile(fileName, leaveFileStreamOpen, out result)) == null)
            {
                ++attempt;
                if (attempt > maxAttempts && maxAttempts >= 0)
                {
                    MessageBox.Show("Gave up on read to file");
                    return null;
                }
                Thread.Sleep(1000);
            }
            return fileStream;
        }

        /// <summary>
        /// When leaveFileStreamOpen is true the stream comes back open and still held with
        /// FileShare.None; the caller must close it before any other read or write can open the
        /// file.
        /// </summary>
        static FileStream TryReadFromFile(string fileName, bool leaveFileStreamOpen, out string result)
        {
            String path = CalbeniaIO.GetCalbeniaDirectory() + "/" + fileName; //utilize TEMP directory

            try
            {
                // open the stream and read it back.

                FileStream fileStream = File.Open(path, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None);
                StreamReader fileReader = new StreamReader(fileStream);

                result = fileReader.ReadToEnd();

                // Closing the reader also closes the underlying stream, so a kept stream keeps its
                // reader open.
                if(!leaveFileStreamOpen)
                    fileReader.Close();

                if(!leaveFileStreamOpen && fileStream != null)
                    fileStream.Close();

                return fileStream;

            }
            catch (Exception)
            {
                // The out parameter must be assigned on every path, so failure sets it to null.
                result = null;
                return null;
            }
        }


        #region Experimental Worker Functions
        private static void w1_DoWork(object sender, DoWorkEventArgs e)
        {
            WriteToFile("WORKER 1", "threadtest.txt", FileMode.Append);
            MessageBox.Show("W1 Finished");
        }

        private static void w2_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(2000);
            WriteToFile("WORKER 2", "threadtest.txt", FileMode.Append);
            MessageBox.Show("W2 Finished");
        }

        private static void w3_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(3000);
            WriteToFile("WORKER 3", "threadtest.txt", FileMode.Append);
            MessageBox.Show("W3 Finished");

        }

        private static void w4_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(4000);
            string result;
            ReadFromFile("threadtest.txt", false, out result);
            MessageBox.Show(result);
        }
        #endregion


        /// <summary>
        /// Returns the directory where the files are written.
        /// </summary>
        /// <returns>file directory</returns>
        public static string GetCalbeniaDirectory()
        {
            // Example: a TEMP of C:\Temp becomes "C:\Temp\" and then "C:\Temp\\Calbenia"; file
            // names are then joined to it with "/".
            string path = System.Environment.GetEnvironmentVariable("TEMP");
            if (!path.EndsWith("\\"))
                path = path + "\\";
            path = path + "\\Calbenia";
            return path;
        }
    }
}
