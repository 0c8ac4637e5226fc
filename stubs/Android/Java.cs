// Stand-in for Mono.Android's Java side: Java.Lang (Object, Class, JavaSystem), Java.IO file streams over
// System.IO, and Android.Runtime's interop helpers (IJavaObject, JavaCast, ResourceIdManager). There is no
// Java VM: a "Java object" is a plain .NET object.
using System;
using System.IO;

namespace Java.Lang
{
	public class Object : Android.Runtime.IJavaObject
	{
		internal readonly object Boxed;   // the .NET value a Bundle hands back

		public Object() { }
		internal Object(object value) { Boxed = value; }

		public override string ToString() => Boxed != null ? Boxed.ToString() : base.ToString();
	}

	public sealed class Class : Object
	{
		public string Name { get; private set; }

		public static Class FromType(Type type) => new Class { Name = JavaName(type) };

		// The Java name of a .NET type's peer: its namespace lower-cased, then its name.
		internal static string JavaName(Type type) => type.Namespace.ToLowerInvariant() + "." + type.Name;
	}

	public static class JavaSystem
	{
		public static long CurrentTimeMillis() => DateTimeOffset.Now.ToUnixTimeMilliseconds();
	}
}

namespace Java.Util
{
	// Only imported by the app; holds nothing it calls.
	static class Namespace { }
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		internal readonly string Path;
		public File(string path) { Path = path; }
		public override string ToString() => Path;
	}

	public class FileInputStream : Java.Lang.Object
	{
		readonly FileStream stream;
		public FileInputStream(File file) { stream = System.IO.File.OpenRead(file.Path); }

		// Java's read: the count read, or -1 at the end of the file.
		public int Read(byte[] buffer)
		{
			int count = stream.Read(buffer, 0, buffer.Length);
			return count == 0 ? -1 : count;
		}

		public void Close() => stream.Dispose();
	}

	public abstract class OutputStream : Java.Lang.Object
	{
		public abstract void Write(byte[] buffer, int offset, int count);
		public abstract void Flush();
		public abstract void Close();
	}

	public class FileOutputStream : OutputStream
	{
		readonly FileStream stream;
		public FileOutputStream(string name) { stream = new FileStream(name, FileMode.Create, FileAccess.Write); }

		public override void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
		public override void Flush() => stream.Flush();
		public override void Close() => stream.Dispose();
	}
}

namespace Android.Runtime
{
	public interface IJavaObject { }

	public static class Extensions
	{
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
	}

	public static class ResourceIdManager
	{
		// Xamarin renumbers library resource ids here at start; the app's ids are already final.
		public static void UpdateIdValues() { }
	}
}
