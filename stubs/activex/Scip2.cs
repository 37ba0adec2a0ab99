// Stand-in: the scip2 upload control (EvtaDor.Iscip2, CLSID 7cbf1125-aeaf-4d83-9d4e-2fb2d7e447ae) and
// the servers behind it: the ERP/LMS upload server, the YouTube sign-in and YouTube. No network: the
// servers are a local folder, %SCIP2_ROOT% or else <temp>/scip2. The url, account and password are
// accepted as given.
//   server/           the ERP folders (subfolders; created with one folder "Uploads" when empty).
//                     Folder ids are 1.. in path order, pid 0 is the top. A document is stored in its
//                     folder as <docID>.<version>.<file name>.
//   youtube/<id>.mp4  the uploaded videos.   login.html  the sign-in page, titled "Success code=...".
// Each call answers in Response (YouTubeReponse for YouTube) and raises its Finished event:
//   GetFolder   -> <root><folder id="1" pid="0" name="Uploads" uploadable="1"/>...</root>   OnGetFolderFinished
//   PutFile     -> <root><result>OK</result><docID>n</docID><version>v</version></root>    OnPutFileFinished
//                  (docID 0 = a new document; UploadingProgress 0..100 while the file is copied)
//   getVersion  -> <root><version>1</version></root>                                       OnGetVersionFinished
//   GetVersion2 -> <root><version>v</version></root> (0 = no such document)               OnGetVersionFinished
//   Post        -> <root><result>OK</result></root> (the xml is kept in post/)             OnPostFinished
//   PutYouTubeFile_API3 -> <root><url>file:///...</url></root>                             OnPutFileFinished
//   errors      -> <root><errInfo>code</errInfo></root> (codes: folder, file)
// CancelPutFile stops a copy; no event follows it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using EvtaDor;

namespace ActiveXHost
{
    [Guid("7cbf1125-aeaf-4d83-9d4e-2fb2d7e447ae")]
    public class Scip2 : StandIn, Iscip2
    {
        private static readonly string[] s_categories = { "Film & Animation", "Autos & Vehicles", "Music",
            "Pets & Animals", "Sports", "Travel & Events", "Gaming", "People & Blogs", "Comedy", "Entertainment",
            "News & Politics", "Howto & Style", "Education", "Science & Technology", "Nonprofits & Activism" };

        private string m_strRoot;
        private volatile bool m_bCancel;

        public Scip2()
        {
            m_strRoot = Environment.GetEnvironmentVariable("SCIP2_ROOT");
            if (string.IsNullOrEmpty(m_strRoot))
            {
                m_strRoot = Path.Combine(Path.GetTempPath(), "scip2");
            }
            Directory.CreateDirectory(Path.Combine(m_strRoot, "server"));
        }

        public int UploadingProgress { get; private set; }
        public string Response { get; private set; }
        public int YouTubeUploadingProgress { get; private set; }
        public string YouTubeReponse { get; private set; }
        public int ExecStatus { get; set; }

        private List<string> GetFolders()
        {
            string strServer = Path.Combine(m_strRoot, "server");
            if (Directory.GetDirectories(strServer).Length == 0)
            {
                Directory.CreateDirectory(Path.Combine(strServer, "Uploads"));
            }
            List<string> folders = Directory.GetDirectories(strServer, "*", SearchOption.AllDirectories).ToList();
            folders.Sort(StringComparer.Ordinal);
            return folders;
        }

        public void GetFolder(string bstrUrl, string bstrAccount, string bstrPassword, string bstrExParam)
        {
            List<string> folders = GetFolders();
            string strXml = "";
            for (int i = 0; i < folders.Count; i++)
            {
                strXml += "<folder id=\"" + (i + 1) + "\" pid=\"" + (folders.IndexOf(Path.GetDirectoryName(folders[i])) + 1) +
                          "\" name=\"" + SecurityElement.Escape(Path.GetFileName(folders[i])) + "\" uploadable=\"1\"/>";
            }
            Response = "<root>" + strXml + "</root>";
            Raise<_Iscip2Events>(s => s.OnGetFolderFinished());
        }

        private static int GetDocVersion(string strFolder, int docID)
        {
            return Directory.GetFiles(strFolder, docID + ".*").Length;
        }

        public void PutFile(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrPath)
        {
            List<string> folders = GetFolders();
            if (folderID < 1 || folderID > folders.Count)
            {
                Response = "<root><errInfo>folder</errInfo></root>";
                Raise<_Iscip2Events>(s => s.OnPutFileFinished());
                return;
            }
            string strFolder = folders[folderID - 1];
            if (docID == 0)
            {
                docID = 1 + Directory.GetFiles(Path.Combine(m_strRoot, "server"), "*", SearchOption.AllDirectories)
                    .Select(f => Convert.ToInt32(Path.GetFileName(f).Split('.')[0])).DefaultIfEmpty(0).Max();
            }
            int nVersion = GetDocVersion(strFolder, docID) + 1;
            string strDst = Path.Combine(strFolder, docID + "." + nVersion + "." + Path.GetFileName(bstrPath.Replace('\\', '/')));
            Upload(bstrPath, strDst, n => UploadingProgress = n, () =>
            {
                Response = "<root><result>OK</result><docID>" + docID + "</docID><version>" + nVersion + "</version></root>";
            }, s => Response = s);
        }

        /// <summary>
        /// Copies on a worker thread, then answers and raises OnPutFileFinished on the UI thread.
        /// </summary>
        private void Upload(string strSrc, string strDst, Action<int> progress, Action done, Action<string> failed)
        {
            m_bCancel = false;
            progress(0);
            Thread worker = new Thread(() =>
            {
                try
                {
                    using (FileStream fin = File.OpenRead(strSrc))
                    using (FileStream fout = File.Create(strDst))
                    {
                        byte[] buf = new byte[65536];
                        int n;
                        while (!m_bCancel && (n = fin.Read(buf, 0, buf.Length)) > 0)
                        {
                            fout.Write(buf, 0, n);
                            progress((int)(fin.Position * 99 / Math.Max(1, fin.Length)));
                        }
                    }
                    if (m_bCancel)
                    {
                        File.Delete(strDst);
                        return;
                    }
                    done();
                }
                catch (IOException)
                {
                    failed("<root><errInfo>file</errInfo></root>");
                }
                progress(100);
                Raise<_Iscip2Events>(s => s.OnPutFileFinished());
            });
            worker.IsBackground = true;
            worker.Start();
        }

        public void CancelPutFile()
        {
            m_bCancel = true;
        }

        public void getVersion(string bstrUrl)
        {
            Response = "<root><version>1</version></root>";
            Raise<_Iscip2Events>(s => s.OnGetVersionFinished());
        }

        public void GetVersion2(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrVer, string bstrExParam)
        {
            List<string> folders = GetFolders();
            if (folderID < 1 || folderID > folders.Count)
            {
                Response = "<root><errInfo>folder</errInfo></root>";
            }
            else
            {
                Response = "<root><version>" + GetDocVersion(folders[folderID - 1], docID) + "</version></root>";
            }
            Raise<_Iscip2Events>(s => s.OnGetVersionFinished());
        }

        public void Post(string bstrUrl, string bstrParam)
        {
            string strPost = Path.Combine(m_strRoot, "post");
            Directory.CreateDirectory(strPost);
            File.WriteAllText(Path.Combine(strPost, DateTime.Now.Ticks + ".xml"), bstrParam);
            Response = "<root><result>OK</result></root>";
            Raise<_Iscip2Events>(s => s.OnPostFinished());
        }

        public string GetLoginURL_API3()
        {
            string strLogin = Path.Combine(m_strRoot, "login.html");
            File.WriteAllText(strLogin, "<html><head><title>Success code=" + Guid.NewGuid().ToString("N") + "</title></head><body></body></html>");
            return new Uri(strLogin).AbsoluteUri;
        }

        /// <summary>
        /// Nonzero when the page title carries a sign-in result; pLoginSuccess 1 when it succeeded.
        /// </summary>
        public int CheckLoginResult_API3(string title, out int pLoginSuccess)
        {
            pLoginSuccess = title.StartsWith("Success code=") ? 1 : 0;
            return (pLoginSuccess == 1 || title.StartsWith("Denied error=")) ? 1 : 0;
        }

        public void SetYouTubeRegion_API3(string region)
        {
        }

        public int GetYouTubeCategoryCount_API3()
        {
            ExecStatus = 1;
            return s_categories.Length;
        }

        public string GetYouTubeCategoryName_API3(int nIndex)
        {
            return s_categories[nIndex];
        }

        public void PutYouTubeFile_API3(string category, string title, string keyword, string description, string bstrPath, int nPrivacy)
        {
            string strYouTube = Path.Combine(m_strRoot, "youtube");
            Directory.CreateDirectory(strYouTube);
            string strDst = Path.Combine(strYouTube, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".mp4");
            Upload(bstrPath, strDst, n => YouTubeUploadingProgress = n, () =>
            {
                YouTubeReponse = "<root><url>" + SecurityElement.Escape(new Uri(strDst).AbsoluteUri) + "</url></root>";
            }, s => YouTubeReponse = s);
        }

        public void PutYouTubeFile(string category, string title, string keyword, string description, string bstrPath, int nPrivacy)
        {
            PutYouTubeFile_API3(category, title, keyword, description, bstrPath, nPrivacy);
        }

        public void LoginYouTube(string username, string password)
        {
        }

        public string GetYouTubeCategoryList()
        {
            return string.Join(",", s_categories);
        }
    }
}
