/*
 * Tests the file, directory and disk helpers against real files in a TempDir. It covers writing,
 * appending and reading text; copying, moving and deleting; listing and sizing a folder tree;
 * rendering a folder as HTML; MD5 and ETag hashes; and free-space and file-name checks. Md5
 * computes a lowercase hex reference digest with the framework's MD5 for comparison.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using belnelix;
using belnelix.Helper;
using Xunit;

namespace belnelix.Tests
{
    public class FileTests
    {
        private static string Md5(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
            }
        }

        [Fact]
        public void FileHelperWritesReadsCopiesMovesAndDeletesFiles()
        {
            using (var dir = new TempDir())
            {
                string a = dir.File("a.txt");
                // héllo world has 11 characters but 12 bytes, because é takes two bytes in UTF-8,
                // and GetFileSize counts bytes.
                FileHelper.WriteFile(a, "héllo");
                FileHelper.FileAdd(a, " world");
                Assert.Equal("héllo world", FileHelper.ReadFile(a));
                // A missing file reads as empty instead of throwing.
                Assert.Equal("", FileHelper.ReadFile(dir.File("missing.txt")));
                Assert.Equal(12, FileHelper.GetFileSize(a));
                // The extension starts at the last dot, and a name with no dot gives empty.
                Assert.Equal(".txt", FileHelper.GetPostfixStr("report.v2.txt"));
                Assert.Equal("", FileHelper.GetPostfixStr("README"));

                Assert.True(FileHelper.CopyFile(a, dir.File("b.txt")));
                Assert.False(FileHelper.CopyFile(dir.File("missing.txt"), dir.File("c.txt")));
                FileHelper.CreateFolder(dir.File("sub"));
                Assert.True(FileHelper.CopyToDir(a, dir.File("sub")));
                // A second copy into the same folder fails because the target already exists.
                Assert.False(FileHelper.CopyToDir(a, dir.File("sub")));
                Assert.True(FileHelper.FileMove(dir.File("b.txt"), dir.File("sub/moved.txt")));
                // Moving a file that has already been moved fails.
                Assert.False(FileHelper.FileMove(dir.File("b.txt"), dir.File("again.txt")));
                FileHelper.CreateFile(dir.File("sub/empty.txt"));
                Assert.True(new FileHelper().Exist(dir.File("sub/empty.txt")));

                // GetFileList recurses, so a.txt is listed twice: once from the root and once from
                // sub.
                Assert.Equal(new[] { "a.txt", "a.txt", "empty.txt", "moved.txt" }, FileHelper.GetFileList(dir.Path).Select(Path.GetFileName).OrderBy(n => n));
                // 36 bytes is a.txt 12 + sub/a.txt 12 + sub/moved.txt 12 + empty.txt 0, so the
                // length includes files in subfolders.
                Assert.Equal(36, FileHelper.GetDirectoryLength(dir.Path));
                Assert.Contains("文件名称:a.txt", FileHelper.GetFileAttibe(a));

                FileHelper.CopyDir(dir.File("sub"), dir.File("copy"));
                Assert.True(File.Exists(dir.File("copy/moved.txt")));
                FileHelper.DeleteFolder(dir.File("copy"));
                Assert.False(Directory.Exists(dir.File("copy")));
                Assert.True(FileHelper.FileDel(a));
                // Deleting a file that is already gone still returns true.
                Assert.True(FileHelper.FileDel(a));
                Assert.False(File.Exists(a));
            }
        }

        [Fact]
        public void TreesListFoldersAndFilesAndMarkTheSelectedTemplate()
        {
            using (var dir = new TempDir())
            {
                Directory.CreateDirectory(dir.File("tpl/inner"));
                File.WriteAllText(dir.File("tpl/page.html"), "");
                File.WriteAllText(dir.File("tpl/inner/deep.html"), "");

                // Folders print in bold and files plain, with one │&nbsp; per level and ├ before
                // each name; a folder's files come before its subfolders.
                string tree = FileHelper.GetFoldAll(dir.Path);
                Assert.Equal("├<b>tpl</b><br />│&nbsp;├page.html <br />│&nbsp;├<b>inner</b><br />│&nbsp;│&nbsp;├deep.html <br />", tree);

                // Given a name and a path, the same tree comes out as a drop-down; the option
                // whose value matches the path is marked selected.
                string select = FileHelper.GetFoldAll(dir.Path, "tplDrop", "tpl/page.html");
                Assert.StartsWith("<select name=\"tplDrop\" id=\"tplDrop\">", select);
                Assert.Contains("<option value=\"tpl/page.html\" selected >│&nbsp;├page.html</option>", select);
                Assert.Contains("<option value=\"inner/deep.html\">│&nbsp;│&nbsp;├deep.html</option>", select);
                Assert.EndsWith("</select>", select);
            }
        }

        [Fact]
        public void Md5AndETagOfSmallAndChunkedFiles()
        {
            using (var dir = new TempDir())
            {
                byte[] small = { 1, 2, 3 };
                File.WriteAllBytes(dir.File("small.bin"), small);
                Assert.Equal(Md5(small), FileHelper.GetMD5HashFromFile(dir.File("small.bin")));
                // A file of one chunk or less gets a plain MD5 as its ETag. A missing file gives
                // an empty ETag, while GetMD5HashFromFile throws a plain Exception.
                Assert.Equal(Md5(small), FileHelper.MD5Checker_ETag(dir.File("small.bin")));
                Assert.Equal("", FileHelper.MD5Checker_ETag(dir.File("missing.bin")));
                Assert.Throws<Exception>(() => FileHelper.GetMD5HashFromFile(dir.File("missing.bin")));

                // A 10 MiB + 5 byte file splits into two chunks, so the ETag is the MD5 of both
                // chunk digests joined, followed by -2 for the chunk count.
                const int chunk = 10 * 1024 * 1024;
                var big = new byte[chunk + 5];
                new Random(1).NextBytes(big);
                File.WriteAllBytes(dir.File("big.bin"), big);
                using (var md5 = MD5.Create())
                {
                    var parts = md5.ComputeHash(big, 0, chunk).Concat(md5.ComputeHash(big, chunk, 5)).ToArray();
                    Assert.Equal(Md5(parts) + "-2", FileHelper.MD5Checker_ETag(dir.File("big.bin")));
                }
            }
        }

        [Fact]
        public void DirHelperCreatesListsAndClearsFolders()
        {
            using (var dir = new TempDir())
            {
                // CheckDirectory creates missing folders and returns true again if they already
                // exist; it returns false for an empty path or when a file blocks the path.
                Assert.True(DirHelper.CheckDirectory(dir.File("x/y")));
                Assert.True(DirHelper.CheckDirectory(dir.File("x/y")));
                Assert.False(DirHelper.CheckDirectory(""));
                File.WriteAllText(dir.File("x/f.txt"), "");
                File.WriteAllText(dir.File("file"), "");
                Assert.False(DirHelper.CheckDirectory(dir.File("file/z")));

                // GetAllDir includes the starting folder and every subfolder, and gives nothing
                // for a file path.
                Assert.Equal(new[] { dir.Path, dir.File("x"), dir.File("x/y") }, DirHelper.GetAllDir(dir.Path).OrderBy(p => p));
                Assert.Empty(DirHelper.GetAllDir(dir.File("file")));

                // DelALL empties the folder but keeps it, and returns false for a folder that does
                // not exist.
                Assert.True(DirHelper.DelALL(dir.Path));
                Assert.Empty(Directory.GetFileSystemEntries(dir.Path));
                Assert.False(DirHelper.DelALL(dir.File("gone")));
            }
        }

        [Fact]
        public void DiskFreeSpaceOfTheRunningDriveAndFileNames()
        {
            Assert.True(DiskHelper.GetFreeSpace(Path.GetPathRoot(typeof(DiskHelper).Assembly.Location)) > 0);
            // A drive that cannot be read, here Q:, gives -1.
            Assert.Equal(-1, DiskHelper.GetFreeSpace("Q:\\"));

            // AsFullName prefixes the application folder from AppHelper.Path, which already ends
            // with a separator.
            Assert.Equal(AppHelper.Path() + "data.db", "data.db".AsFullName());
            Assert.True("report.txt".IsFileNameValid());
            Assert.False("a/b.txt".IsFileNameValid());
            // The space becomes an underscore and the slash is dropped; null gives an empty
            // string.
            Assert.Equal("a_b.txt", "a b/.txt".RemoveInValidCharInFileName());
            Assert.Equal("", ((string)null).RemoveInValidCharInFileName());
        }
    }
}
