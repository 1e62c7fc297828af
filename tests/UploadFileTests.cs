/*
 * Runs UploadFile.UploadFiles against a hand-built HttpContextBase whose request posts two
 * in-memory files and whose server maps every path to one temporary folder. It then checks what
 * lands on disk and the virtual paths built from the result. The nested classes override only
 * Request, Server, MapPath, Files, Count, the indexer and the posted file's name, length and
 * SaveAs.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using H;
using Xunit;

public class UploadFileTests
{
    [Fact]
    public void UploadWithoutTypesSavesEveryFileAndLeavesEmptyOnesOut()
    {
        var folder = Path.Combine(Path.GetTempPath(), "program-upload-" + Guid.NewGuid().ToString("N"));
        try
        {
            // The second file has no content, so its slot in the result is null rather than a
            // saved file.
            var files = UploadFile.UploadFiles(new Context(folder, new PostedFile("a.txt", "hello"), new PostedFile("empty.txt", "")), "/up", true);
            Assert.Equal("hello", File.ReadAllText(files[0].AllName));
            Assert.Null(files[1]);
            // Each saved name is joined to the virtual directory "/up/", and a null entry stays
            // null.
            Assert.Equal(new[] { "/up/" + files[0].Name, null }, UploadFile.GetVirtualDirectoryAndFileName(files));
        }
        finally
        {
            // The folder and everything saved into it are removed even when an assert fails.
            Directory.Delete(folder, true);
        }
    }

    /// <summary>A request that posts the given files; every virtual path maps to one folder.</summary>
    class Context : HttpContextBase
    {
        readonly Request request;
        readonly Server server;
        public Context(string folder, params PostedFile[] files) { request = new Request(files); server = new Server(folder); }
        public override HttpRequestBase Request { get { return request; } }
        public override HttpServerUtilityBase Server { get { return server; } }
    }

    class Server : HttpServerUtilityBase
    {
        readonly string folder;
        public Server(string folder) { this.folder = folder; }
        /// <summary>
        /// Any path maps to the folder with a trailing slash, so every saved file lands in the
        /// temporary folder.
        /// </summary>
        public override string MapPath(string path) { return folder + "/"; }
    }

    class Request : HttpRequestBase
    {
        readonly Files files;
        public Request(PostedFile[] files) { this.files = new Files(files); }
        public override HttpFileCollectionBase Files { get { return files; } }
    }

    class Files : HttpFileCollectionBase
    {
        readonly PostedFile[] files;
        public Files(PostedFile[] files) { this.files = files; }
        public override int Count { get { return files.Length; } }
        public override HttpPostedFileBase this[int index] { get { return files[index]; } }
    }

    class PostedFile : HttpPostedFileBase
    {
        readonly string name;
        readonly byte[] content;
        /// <summary>
        /// Content is stored as ASCII bytes, so an empty string gives a ContentLength of 0.
        /// </summary>
        public PostedFile(string name, string content) { this.name = name; this.content = Encoding.ASCII.GetBytes(content); }
        public override string FileName { get { return name; } }
        public override int ContentLength { get { return content.Length; } }
        /// <summary>
        /// Writes the stored bytes to whatever path UploadFiles passes in.
        /// </summary>
        public override void SaveAs(string filename) { File.WriteAllBytes(filename, content); }
    }
}
