/*
 * CsFile soft-deletes a file by moving it into a DeletedFiles folder under the startup path, with
 * a timestamp appended to its name. Afterward it can empty that folder's subdirectories. The
 * folder path is resolved once per instance and cached.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// 파일 조작 유틸
    /// </summary>
    public class CsFile
    {
        private readonly string filePath;
        private DirectoryInfo di_del;

        public CsFile(string filePath)
        {
            this.filePath = filePath;
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <param name="clearDir">
        ///  기존에 삭제한 폴더 삭제 여부
        ///  (IO오류방지를 위해 폴더가 많을 경우는 파라미터 선택적으로 처리)
        /// </param>
        public void Delete(bool clearDir)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    // The name is taken after the last backslash only. "C:\data\a.txt" becomes
                    // "a.txt", and the 17-digit timestamp is appended after the extension.
                    string[] arrfilepath = Strings.Split(filePath, "\\");
                    string filename = arrfilepath[Information.UBound(arrfilepath, 1)];
                    string newPath = Path.Combine(DeleteDir, $"{filename}{DateTime.Now:yyyyMMddHHmmssfff}");

                    File.Move(filePath, newPath);
                }
            }
            catch (Exception ex)
            {
                // Any move failure, such as a locked file or an existing target created in the
                // same millisecond, is swallowed and the file stays in place.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

            if (clearDir)
            {
                // DeletedDirClear runs outside the try, so its errors in listing the folder
                // propagate.
                DeletedDirClear();
            }
        }

        /// <summary>
        /// 실행폴더에 "삭제된 파일 저장하는 폴더" 확인
        /// </summary>
        private string DeleteDir
        {
            get
            {
                // The folder is created on first access and reused by later calls on the same
                // instance.
                if (di_del == null)
                {
                    di_del = new DirectoryInfo($@"{Application.StartupPath}\DeletedFiles");

                    if (!di_del.Exists)
                        di_del.Create();
                }

                return di_del.FullName;
            }
        }

        /// <summary>
        /// 삭제된 파일 저장 폴더의 하위 폴더 삭제
        /// </summary>
        public void DeletedDirClear()
        {
            // Only subdirectories are removed, so files moved in by Delete stay at the top level.
            // Each directory that fails to delete is skipped individually.
            string[] subDirlst = Directory.GetDirectories(DeleteDir);

            foreach (string dir in subDirlst)
            {
                try
                {
                    Directory.Delete(dir, true);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
        }
    }
}
