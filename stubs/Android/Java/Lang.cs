// Stand-in for Mono.Android's Java.Lang and Java.IO bindings: the Java object base, threads on real
// .NET threads, runnables and char sequences, and files.
using System;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        static int lastHandle;

        public Object() { Handle = new IntPtr(Interlocked.Increment(ref lastHandle)); }

        public Object(IntPtr handle, JniHandleOwnership transfer) : this() { }

        /// <summary>A number unique to this object, as the JNI handle is on a phone.</summary>
        public IntPtr Handle { get; private set; }

        public void Dispose() { }
    }

    public interface IRunnable
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;

        public Runnable(Action action) { this.action = action; }

        public virtual void Run() { if (action != null) action(); }
    }

    public interface ICharSequence
    {
        int Length();
        char CharAt(int index);
        string ToString();
    }

    /// <summary>Plain text as a char sequence.</summary>
    class CharSequenceText : Object, ICharSequence
    {
        readonly string text;
        public CharSequenceText(string text) { this.text = text ?? ""; }
        public int Length() { return text.Length; }
        public char CharAt(int index) { return text[index]; }
        public override string ToString() { return text; }
    }

    /// <summary>
    /// A Java thread on a real background thread. The device counts running threads so that it can
    /// wait for them; a thread asleep for two seconds or more counts as idle.
    /// </summary>
    public class Thread : Object, IRunnable
    {
        readonly Action body;
        System.Threading.Thread thread;

        public Thread() { }
        public Thread(Action body) { this.body = body; }
        public Thread(IRunnable runnable) { body = runnable.Run; }

        public virtual void Run() { if (body != null) body(); }

        public bool IsAlive { get { return thread != null && thread.IsAlive; } }

        public void Start()
        {
            Phone.Device.ThreadBusy(1);
            thread = new System.Threading.Thread(() =>
            {
                Phone.Device.IsAppThread = true;
                try { Run(); }
                catch (ThreadInterruptedException) { }
                catch (Exception e) { Phone.Device.Crash(e); }
                finally { Phone.Device.ThreadBusy(-1); }
            }) { IsBackground = true };
            thread.Start();
        }

        public void Join() { if (thread != null) thread.Join(); }

        public void Join(long millis) { if (thread != null) thread.Join((int)millis); }

        public void Interrupt() { if (thread != null) thread.Interrupt(); }

        public static void Sleep(long millis)
        {
            bool idle = millis >= 2000 && Phone.Device.IsAppThread;
            if (idle) Phone.Device.ThreadBusy(-1);
            try { System.Threading.Thread.Sleep((int)millis); }
            finally { if (idle) Phone.Device.ThreadBusy(1); }
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }

        public string AbsolutePath { get; private set; }
        public string Path { get { return AbsolutePath; } }
        public override string ToString() { return AbsolutePath; }
    }
}
