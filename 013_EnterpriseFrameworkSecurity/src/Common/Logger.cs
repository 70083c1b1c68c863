/*
 * Writes log text to files under permisionLog in the process's current directory. When a user is
 * given, the files go into per-person and per-day subfolders; otherwise they go straight into that
 * folder. Both paths build a timestamped file name and create any missing folders, then write
 * under one static lock shared by every Logger instance. A failure while writing comes back as a
 * plain Exception with a fixed message.
 */
using System;
using System.IO;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Common
{
    public class Logger
    {
        private static readonly object fileLock = new object();

        public Logger()
        {

        }


        public void  writeToFile(string log)
        {
            appendToFile(createPath(), log);
        }


        public void writeToFile(string log, User user)
        {
            appendToFile(createPath(user), log);
        }

        /// <summary>
        /// Both overloads write here, one at a time, so two writes to the same file never race.
        /// </summary>
        private void appendToFile(string path, string log)
        {
            bool write = true;
            try
            {
                if (write)
                {
                    lock (fileLock)
                    {
                        // Appending matters because the file name has only one-second resolution.
                        // Two writes in the same second land in one file, one after the other.
                        if (File.Exists(path))
                        {
                            using (StreamWriter sw = File.AppendText(path))
                            {
                                sw.WriteLine(log);
                            }
                        }
                        else
                        {
                            using (StreamWriter sw = File.CreateText(path))
                            {
                                sw.WriteLine(log);

                            }


                        }
                    }
                }
            }
            catch
            {

                // Any exception from the writers, including I/O and access errors, is replaced
                // here by a new Exception that carries only this fixed message.
                throw new Exception("مسير فايل يراي گزارش گيري اشتباه است");
            }



        }


        public void writeToDb(string log)
        {

        }

        public void writeToDb(string log, User user)
        {


        }
        private string createPath(User user)
        {

            string pathFile1 = Environment.CurrentDirectory + "\\permisionLog"+"\\"+user.gnr_Person_Id.ToString();
            // For person id 42 the file path becomes <current
            // dir>\permisionLog\42\<yy_MM_dd>\<yy_MM_dd_hh_mm_ss>.txt.
            string pathFile2 = Environment.CurrentDirectory + "\\permisionLog" + "\\" + user.gnr_Person_Id.ToString()+ "\\" + System.DateTime.Now.ToString("yy_MM_dd");
            string pathFile3 = System.DateTime.Now.ToString("yy_MM_dd_hh_mm_ss") + ".txt";

            
            if (!Directory.Exists(pathFile1))
                    Directory.CreateDirectory(pathFile1);
                if (!Directory.Exists(pathFile2))
                    Directory.CreateDirectory(pathFile2);
                string pathFile = pathFile2 + "\\" + pathFile3;
                return pathFile;
        }

        private string createPath()
        {

            // Same naming without the person and day folders, so the files of all users and all
            // days share one folder.
            string pathFile1 = Environment.CurrentDirectory + "\\permisionLog";
            string pathFile3 = System.DateTime.Now.ToString("yy_MM_dd_hh_mm_ss") + ".txt";


            if (!Directory.Exists(pathFile1))
                Directory.CreateDirectory(pathFile1);
           
            string pathFile = pathFile1 + "\\" + pathFile3;
            return pathFile;
        }
    }
}
