/*
 * Reads and writes whole text files, either Unity resources through DDResourcesDD or files under
 * DDFile's writable path.
 */
using UnityEngine;


using System.IO;
using System.Security.Cryptography;

using System.Linq.Expressions;

using System.Text;

using UnityEngine.SceneManagement;

namespace RENLAVO {
public static class DDString
{
	public static string fromResourcesFile(string file)
	{
		// The as cast yields null for a missing or non-TextAsset resource, which then throws
		// NullReferenceException.
		return (DDResourcesDD.Load(file) as TextAsset).text;
	}
	
	public static string fromWritableFile(string file)
	{
		file = DDFile.getWritablePath(file);
		
		StreamReader sr = File.OpenText(file);
		string str = sr.ReadToEnd();
		sr.Dispose();
		return str;
	}
	
	public static void writeWritableFile(string file, string str)
	{
		file = DDFile.getWritablePath(file);
		
		Stream fileStream = File.OpenWrite(file);
		// File.OpenWrite keeps the existing bytes, so truncating first stops a shorter string from
		// leaving the old file's tail. Encoding.UTF8 also makes the writer emit a byte order mark.
		fileStream.SetLength(0);
		StreamWriter sw = new StreamWriter(fileStream, Encoding.UTF8);
		sw.Write(str);
		sw.Dispose();
		fileStream.Dispose();
	}
}

} // DD
