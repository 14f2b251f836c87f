// Stands in for the Java.Lang / Java.IO / Java.Util bindings of Mono.Android: plain .NET objects, no Java VM.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
    public partial interface IJavaObject : IDisposable { IntPtr Handle { get; } }

    public partial class Object : IJavaObject
    {
        internal object Value;
        public Object() { }
        protected Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        /// <summary>
        /// Stays zero unless a handle is passed, unlike Mono.Android, where every bound object
        /// carries a JNI handle; Dispose releases nothing.
        /// </summary>
        public IntPtr Handle { get; private set; }
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }
        public virtual void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
        public override string ToString() => Value != null ? Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture) : base.ToString();
        public override bool Equals(object obj) => Value != null && obj is Object o ? Equals(Value, o.Value) : base.Equals(obj);
        public override int GetHashCode() => Value?.GetHashCode() ?? base.GetHashCode();
        public static Object Wrap(object value) => value == null ? null : value as Object ?? new Object { Value = value };
        public static object Unwrap(Object value) => value?.Value ?? value;
        /// <summary>A Java array of the objects; ToArray gives them back.</summary>
        public static Object FromArray<T>(T[] value) => value == null ? null : new Object { Value = value };
        public T[] ToArray<T>() => Value is System.Collections.IEnumerable items ? System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<T>(items)) : new T[0];
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Object { Value = value };
        public static implicit operator Object(long value) => new Object { Value = value };
        public static implicit operator Object(bool value) => new Object { Value = value };
        public static implicit operator Object(double value) => new Object { Value = value };
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => Convert.ToInt32(value.Value);
        public static explicit operator long(Object value) => Convert.ToInt64(value.Value);
        public static explicit operator bool(Object value) => Convert.ToBoolean(value.Value);
    }

    public partial interface ICharSequence : IJavaObject { int Length(); }

    public partial class String : Object, ICharSequence
    {
        public String(string value) { Value = value ?? ""; }
        public int Length() => ((string)Value).Length;
    }

    public partial class Boolean : Object
    {
        public Boolean(bool value) { Value = value; }
        public static readonly Boolean True = new Boolean(true), False = new Boolean(false);
        public bool BooleanValue() => (bool)Value;
    }

    public partial interface IRunnable : IJavaObject { void Run(); }

    public partial class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public void Run() => action();
    }

    public partial class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
    }
    public partial class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }
    public partial class InterruptedException : Exception { }

    /// <summary>A background thread running a runnable (Java's Thread).</summary>
    public partial class Thread : Object, IRunnable
    {
        readonly IRunnable target;
        System.Threading.Thread thread;
        public Thread() { }
        public Thread(IRunnable runnable) { target = runnable; }
        public Thread(Action action) { target = new Runnable(action); }
        public virtual void Run() => target?.Run();
        public void Start()
        {
            // An InterruptedException from Run ends the thread silently. Each Start call begins a
            // new thread, unlike Java, which throws when a thread is started twice.
            thread = new System.Threading.Thread(() => { try { Run(); } catch (InterruptedException) { } }) { IsBackground = true };
            thread.Start();
        }
        public void Interrupt() => thread?.Interrupt();
        public bool IsAlive => thread?.IsAlive ?? false;
        public static void Sleep(long millis)
        {
            try { System.Threading.Thread.Sleep((int)millis); }
            catch (System.Threading.ThreadInterruptedException) { throw new InterruptedException(); }
        }
    }
}

namespace Java.IO
{
    public partial class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    /// <summary>A path on the local disk (java.io.File).</summary>
    public partial class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public File(File parent, string child) { Path = System.IO.Path.Combine(parent.Path, child); }
        public File(string parent, string child) { Path = System.IO.Path.Combine(parent, child); }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public File ParentFile => new File(System.IO.Path.GetDirectoryName(AbsolutePath));
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public bool IsDirectory => System.IO.Directory.Exists(Path);
        public long Length() => System.IO.File.Exists(Path) ? new System.IO.FileInfo(Path).Length : 0;
        /// <summary>
        /// Creates any missing parents too, unlike Java's mkdir, which fails when the parent is
        /// missing.
        /// </summary>
        public bool Mkdir() => Mkdirs();
        public bool Mkdirs() { if (Exists()) return false; System.IO.Directory.CreateDirectory(Path); return true; }
        public bool CreateNewFile() { if (Exists()) return false; System.IO.File.WriteAllBytes(Path, new byte[0]); return true; }
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            // A directory that is not empty makes Directory.Delete throw, unlike Java, which
            // returns false.
            if (System.IO.Directory.Exists(Path)) { System.IO.Directory.Delete(Path); return true; }
            return false;
        }
        public override string ToString() => Path;
    }

    public partial class FileOutputStream : Java.Lang.Object
    {
        readonly System.IO.FileStream stream;
        public FileOutputStream(File file) : this(file, false) { }
        public FileOutputStream(File file, bool append) { stream = new System.IO.FileStream(file.Path, append ? System.IO.FileMode.Append : System.IO.FileMode.Create); }
        public FileOutputStream(string path) : this(new File(path)) { }
        public void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
        public void Flush() => stream.Flush();
        public void Close() => stream.Dispose();
    }
}

namespace Java.Util
{
    /// <summary>A calendar date-time (java.util.Calendar), months counted from 0.</summary>
    public partial class Calendar : Java.Lang.Object
    {
        public const int Year = 1, Month = 2, DayOfMonth = 5, Date = 5, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14;
        DateTime value = DateTime.Now;
        public static Calendar Instance => new Calendar();
        public static Calendar GetInstance() => new Calendar();
        public DateTime DateTime { get => value; set => this.value = value; }
        public long TimeInMillis
        {
            get => new DateTimeOffset(value).ToUnixTimeMilliseconds();
            set => this.value = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }
        /// <summary>
        /// Seconds are kept from the current value but milliseconds become 0, unlike Java, which
        /// leaves the other fields as they were.
        /// </summary>
        public void Set(int year, int month, int day) => value = new DateTime(year, 1, 1, value.Hour, value.Minute, value.Second).AddMonths(month).AddDays(day - 1);
        public void Set(int year, int month, int day, int hour, int minute) => value = new DateTime(year, 1, 1, hour, minute, 0).AddMonths(month).AddDays(day - 1);
        public void Set(int field, int v)
        {
            switch (field)
            {
                case Year: value = value.AddYears(v - value.Year); break;
                case Month: value = value.AddMonths(v - (value.Month - 1)); break;
                case DayOfMonth: value = value.AddDays(v - value.Day); break;
                case HourOfDay: value = value.AddHours(v - value.Hour); break;
                case Minute: value = value.AddMinutes(v - value.Minute); break;
                case Second: value = value.AddSeconds(v - value.Second); break;
                case Millisecond: value = value.AddMilliseconds(v - value.Millisecond); break;
            }
        }
        /// <summary>
        /// Fields not listed, such as the day of the week, read as 0, unlike Java.
        /// </summary>
        public int Get(int field) => field switch
        {
            Year => value.Year, Month => value.Month - 1, DayOfMonth => value.Day, HourOfDay => value.Hour,
            Minute => value.Minute, Second => value.Second, Millisecond => value.Millisecond, _ => 0
        };
        /// <summary>
        /// Only year, month, day, hour and minute are added; any other field, including seconds and
        /// milliseconds, is ignored, unlike Java.
        /// </summary>
        public void Add(int field, int amount)
        {
            switch (field)
            {
                case Year: value = value.AddYears(amount); break;
                case Month: value = value.AddMonths(amount); break;
                case DayOfMonth: value = value.AddDays(amount); break;
                case HourOfDay: value = value.AddHours(amount); break;
                case Minute: value = value.AddMinutes(amount); break;
            }
        }
        public override string ToString() => value.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
