/*
 * Finds every .dll in the current working directory, takes its MD5 and writes three text files of
 * generated source lines. The first file holds one check per DLL that compares md5file on a
 * RustClient_Data/Managed path against the stored hash and calls ExitProcess(0) on mismatch. The
 * other two hold comma-separated xorstr-wrapped names and hashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace GarviVia
{
    class Program
    {
        static void Main(string[] args)
        {
            List<string> checkLines = new List<string>();
            List<string> names = new List<string>();
            List<string> hashesForDll = new List<string>();
            foreach (var file in Directory.GetFiles(Environment.CurrentDirectory, "*.dll"))
            {
                var filename = Path.GetFileName(file);
                // Only the bare file name is passed, so Hash opens it relative to the current
                // directory, which is the directory being scanned.
                var hash = Hash(filename);
                checkLines.Add("if (md5file(xorstr(\"RustClient_Data/Managed/" + Path.GetFileNameWithoutExtension(filename) + ".dll\")) != xorstr(\"" + hash + "\")) { ExitProcess(0); }");
                // Names and hashes are appended in the same pass, so entry i of names.txt matches
                // entry i of hashesListForDll.txt.
                names.Add("xorstr(\"" + Path.GetFileNameWithoutExtension(filename) + "\" )");
                hashesForDll.Add("xorstr(\"" + hash + "\" )");
            }

            File.WriteAllText("hashesList.txt", string.Join("\n", checkLines));
            File.WriteAllText("names.txt", string.Join(",\n", names));
            File.WriteAllText("hashesListForDll.txt", string.Join(",\n", hashesForDll));
        }

        private static string Hash(string filename)
        {
            using var md5 = MD5.Create();
            using var stream = File.OpenRead(filename);
            // BitConverter yields "AB-CD-…"; dropping dashes and lowercasing gives 32 lowercase
            // hex characters.
            return BitConverter.ToString(
                md5.ComputeHash(stream)
            ).Replace("-", "").ToLowerInvariant();
        }
    }
}
