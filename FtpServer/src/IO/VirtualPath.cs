/*
 * Helpers for slash-separated virtual paths. NormalizeDirectory makes a path slash-terminated and
 * collapses "." segments, ".." segments and doubled slashes in three passes, rescanning from the
 * start after each edit.
 */
using System;

namespace FtpServer.IO
{
    public static class VirtualPath
    {
        public static string Combine(string path1, string path2) {
            // Defers entirely to Path.Combine, so a rooted second argument replaces the first.
            return System.IO.Path.Combine(path1, path2);
        }

        public static string NormalizeDirectory(string path) {
            // check for argument
            if (path == null) throw new ArgumentNullException("path");

            path = path.Replace('\\', '/');

            // Added before the passes so that a final "." or ".." also matches "/./" or "/../";
            // for example, "/a/b/.." becomes "/a/".
            if (path.Length == 0 || path[path.Length - 1] != '/')
                path += '/';

            // remove /./
            int index = path.IndexOf("/./");
            while (index != -1) {
                path = path.Remove(index, 2);

                index = path.IndexOf("/./");
            }
            
            // remove /../
            index = path.IndexOf("/../");
            while (index != -1) {
                if (index == 0) {
                    path = path.Substring(3);
                }
                else {
                    // Slash before the preceding segment; removing from there through "/.." turns
                    // "/a/b/../c/" into "/a/c/".
                    int index2 = path.LastIndexOf('/', index - 1);
                    path = index2 == -1 ? path.Remove(0, index + 4) : path.Remove(index2, (index - index2 + 3));
                }

                index = path.IndexOf("/../");
            }

            // remove //
            index = path.IndexOf("//");
            while (index != -1) {
                path = path.Remove(index, 1);

                index = path.IndexOf("//");
            }

            return path;
        }

    }
}
