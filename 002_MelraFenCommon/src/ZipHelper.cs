/*
 * Extracts and builds zip archives with SharpZipLib. UnZipFile streams each entry to disk under a
 * target folder and rejects any entry whose resolved path leaves that folder. It reports each
 * written file through a callback and deletes the archive only after every entry succeeds. ZipFile
 * creates an archive and passes the file list to the private zip method, which reads each file
 * whole into memory and writes it as one entry. Both public methods turn exceptions from their
 * main block into a message and a false result.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MelraFen.Common
{
    public class ZipHelper
    {
        /// <summary>
        /// 解压zip文件
        /// </summary>
        /// <param name="zipFilePath">压缩文件路径</param>
        /// <param name="unZipDir">解压文件存放路径,为空时默认与压缩文件同一级目录下,跟压缩文件同名的文件夹</param>
        /// <param name="err">出错信息</param>
        /// <returns>解压是否成功</returns>
        public static bool UnZipFile(string zipFilePath, string unZipDir, out string err, out List<string> unzipfiles, Action<int, string> process)
        {
            // The out values are set first so that every return path leaves them assigned.
            unzipfiles = new List<string>();
            err = "";
            // Only the exact empty string is caught here. A null path falls through,
            // File.Exists(null) returns false, and the caller gets the not-exists message.
            if (zipFilePath == string.Empty)
            {
                err = "压缩文件不能为空！";
                return false;
            }
            if (!File.Exists(zipFilePath))
            {
                err = "压缩文件不存在！";
                return false;
            }
            //解压文件夹为空时默认与压缩文件同一级目录下，跟压缩文件同名的文件夹
            if (unZipDir == string.Empty)
                unZipDir = zipFilePath.Replace(Path.GetFileName(zipFilePath), Path.GetFileNameWithoutExtension(zipFilePath));
            // For example, C:\data\pack.zip with an empty target gives C:\data\pack, and this step
            // makes it C:\data\pack//. Entry names are later appended directly to this string.
            if (!unZipDir.EndsWith("//"))
                unZipDir += "//";
            if (!Directory.Exists(unZipDir))
                Directory.CreateDirectory(unZipDir);

            try
            {
                // baseDir is the normalized absolute folder with exactly one trailing separator,
                // so the prefix test below cannot match a sibling folder such as pack2 when the
                // target is pack.
                string baseDir = Path.GetFullPath(unZipDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                FileStream fileStreamIn = File.OpenRead(zipFilePath);
                int count = 0;
                using (ZipInputStream zipInStream = new ZipInputStream(fileStreamIn))
                {
                    ZipEntry entry;                    
                    // GetNextEntry positions the stream at the next entry's data and returns null
                    // after the last entry.
                    while ((entry = zipInStream.GetNextEntry()) != null)
                    {
                        string targetPath = Path.GetFullPath(unZipDir + entry.Name);
                        // A name such as ../x.txt resolves outside baseDir and aborts the whole
                        // extraction. The exception is caught below, so files already written stay
                        // on disk and the archive is not deleted.
                        if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new InvalidDataException("压缩包中的文件路径无效：" + entry.Name);
                        }
                        // Every entry name is recorded, including directory entries that produce
                        // no file.
                        unzipfiles.Add(entry.Name);
                       
                        string directoryName = Path.GetDirectoryName(entry.Name);
                        string fileName = Path.GetFileName(entry.Name);

                        // CreateDirectory also creates missing parent folders and does nothing if
                        // the folder already exists.
                        if (directoryName.Length > 0)
                        {
                            // 目录不存在则创建目录
                            Directory.CreateDirectory(unZipDir + directoryName);
                        }
                        if (!directoryName.EndsWith("//"))
                            directoryName += "//";
                        // A directory entry such as docs/ has an empty file name, so nothing is
                        // written for it.
                        if (fileName != String.Empty)
                        {
                            using (FileStream fileStreamWriter = File.Create(unZipDir + entry.Name))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    // Read returns only the current entry's data and returns 0 at
                                    // its end, which ends the copy loop.
                                    size = zipInStream.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        fileStreamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Only written files are counted, so the callback sees 1, 2, 3 for
                                // three files whatever directory entries lie between them. A null
                                // callback throws here and is reported as a failure.
                                count++;
                                process(count, fileName);
                            }
                        }
                    }
                }

                // This is reached only when every entry succeeded. The source stream is closed
                // before the archive is deleted.
                fileStreamIn.Close();
                File.Delete(zipFilePath);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="inpath">压缩路径  inpath+Path.DirectorySeparatorChar</param>
        /// <param name="infiles">压缩的文件集  没有为新建目录</param>
        /// <param name="zipfile">压缩后的文件</param>
        /// <returns></returns>
        public static bool ZipFile(string inpath, System.Collections.ArrayList infiles, string zipfile, ref string returnmsg)
        {
            returnmsg = "";
            try
            {
                // A separator is appended only when inpath names an existing folder, and zip
                // repeats this normalization.
                if (Directory.Exists(inpath))
                {
                    if (inpath[inpath.Length - 1] != Path.DirectorySeparatorChar)
                        inpath += Path.DirectorySeparatorChar;
                }
                ZipOutputStream s = new ZipOutputStream(File.Create(zipfile)); //创建压缩文件
                // Deflate level on SharpZipLib's 0 to 9 scale.
                s.SetLevel(6);
                zip(infiles, s, inpath); //压缩文件
                // Finish writes the archive's central directory, and Close then releases the file.
                s.Finish();
                s.Close();
            }
            catch (Exception ex)
            {
                returnmsg = "压缩失败：" + ex.Message;
            }
            finally
            {
            }
            // Success is judged only by whether the catch block filled returnmsg.
            if (returnmsg == "")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Writes each listed file into s as one entry, or every top-level file of inpath when the
        /// list is empty. The caller creates s and finishes it.
        /// </summary>
        private static void zip(System.Collections.ArrayList infiles, ZipOutputStream s, string inpath)
        {
            StringBuilder exceptionStr = new StringBuilder();
            ICSharpCode.SharpZipLib.Checksum.Crc32 crc32 = new ICSharpCode.SharpZipLib.Checksum.Crc32();

            int count = 0;
            if (Directory.Exists(inpath))
            {
                if (inpath[inpath.Length - 1] != Path.DirectorySeparatorChar)
                    inpath += Path.DirectorySeparatorChar;
            }

            string[] filenames;
            // An empty list zips every top-level file in the folder. Subfolders are not included.
            if (infiles.Count == 0)
            {
                filenames = System.IO.Directory.GetFiles(inpath);
            }
            else
            {
                filenames = new string[infiles.Count];
                for (count = 0; count < infiles.Count; count++)
                {
                    // ArrayList items are converted with ToString, so each item must render as a
                    // file path.
                    filenames[count] = infiles[count].ToString();
                }
            }
            foreach (string file in filenames) //打开压缩文件
            {
                // The whole file is read into a single buffer sized to the file's length.
                FileStream fs = File.OpenRead(file);
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                // The entry name is the part of the file path after the last backslash in inpath,
                // which assumes each path starts with inpath. For inpath C:\in\ that index is 5,
                // so C:\in\a.txt becomes a.txt and C:\in\sub\b.txt keeps sub\b.txt.
                string tempfile = file.Substring(inpath.LastIndexOf("\\") + 1);
                ZipEntry entry = new ZipEntry(tempfile);
                entry.DateTime = DateTime.Now;
                // Size and CRC are set on the entry before PutNextEntry so that its header carries
                // them.
                entry.Size = fs.Length;
                fs.Close();
                crc32.Reset();
                crc32.Update(buffer);
                entry.Crc = crc32.Value;
                s.PutNextEntry(entry);

                s.Write(buffer, 0, buffer.Length);
            }
        }


    }
}
