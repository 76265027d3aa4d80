// fflaunch.cs — stand-in host for Windows: starts f_footmark.exe under Mono on Linux.
// It presents Windows 7 to Program.Main until the first call into stubs/libffstub.so (the stand-in for
// user32/kernel32/shell32 and the hook DLL), delivers the program's PostMessage/SendMessage to its own
// windows through Mono's internal XplatUI, keeps fake foreign dialog windows, and plays the hook DLL from
// the line commands in $FFSTUB_FEED (a FIFO or file; "-" = stdin). See stubs/README.md.
// Usage: mono fflaunch.exe f_footmark.exe [args...]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

static class FFLaunch
{
    delegate IntPtr Disp(int op, IntPtr h, IntPtr a, IntPtr b, IntPtr c, IntPtr d, IntPtr e, IntPtr f, IntPtr buf, int len);
    [DllImport("ffstub")] static extern void ffstub_set_dispatch(Disp d);
    [DllImport("ffstub")] static extern IntPtr ffstub_host();
    [DllImport("ffstub")] static extern IntPtr ffstub_call_hook(int down, int vk, int alt);
    [DllImport("ffstub")] static extern void ffstub_logs(string s);
    [DllImport("ffstub")] static extern void ffstub_exit(int code);

    const int OP_FIRST = 0, OP_POST = 1, OP_SEND = 2, OP_ISWINDOW = 3, OP_RECT = 4, OP_GETFG = 5, OP_SETFG = 6,
        OP_SETPOS = 7, OP_SHOW = 8, OP_ANIMATE = 9, OP_LAYERED = 10, OP_CLASS = 11, OP_TEXT = 12, OP_ENABLED = 13,
        OP_SETFOCUS = 14, OP_SETACTIVE = 15, OP_GETACTIVE = 16, OP_FIND = 17, OP_SHM = 18;
    static readonly IntPtr NH = new IntPtr(long.MinValue);   // "not handled": the stub falls back to X11 / a default

    class Fake { public string Cls, Title, Path, FileName = ""; public int L, T, R, B; public bool Visible = true; }
    static readonly Dictionary<long, Fake> fakes = new Dictionary<long, Fake>();
    static IntPtr fg;                     // the foreground window as the program sees it
    static Disp dispKeep;
    static FieldInfo osField;
    static OperatingSystem realOs;
    static Assembly app;
    static readonly Assembly swf = typeof(Form).Assembly;
    static readonly Type tX = swf.GetType("System.Windows.Forms.XplatUI"), tMsg = swf.GetType("System.Windows.Forms.Msg");
    static readonly Type[] sig = { typeof(IntPtr), tMsg, typeof(IntPtr), typeof(IntPtr) };
    static readonly MethodInfo miPost = tX.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, sig, null);
    static readonly MethodInfo miSend = tX.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, sig, null);

    static void Log(string s) { ffstub_logs(s); }
    static void Err(string s) { Console.Error.WriteLine("[fflaunch] " + s); }
    static string H(IntPtr h) { return "0x" + h.ToInt64().ToString("x"); }

    static int Main(string[] args)
    {
        if (args.Length < 1) { Err("usage: mono fflaunch.exe f_footmark.exe [args]"); return 2; }
        // X11 driver and libgdiplus first; faking OSVersion before this breaks WinForms
        RuntimeHelpers.RunClassConstructor(tX.TypeHandle);
        using (new Bitmap(1, 1)) { }
        dispKeep = Dispatch;
        ffstub_set_dispatch(dispKeep);
        app = Assembly.LoadFrom(Path.GetFullPath(args[0]));
        osField = typeof(Environment).GetField("os", BindingFlags.Static | BindingFlags.NonPublic);
        realOs = Environment.OSVersion;
        // Until the program's first call into libffstub.so, Environment.OSVersion reports Win32NT
        // 6.1.7601 instead of the Unix value Mono gives. OP_FIRST then restores the real value.
        if (osField != null) osField.SetValue(null, new OperatingSystem(PlatformID.Win32NT, new Version(6, 1, 7601, 0)));
        string feed = Environment.GetEnvironmentVariable("FFSTUB_FEED");
        if (!string.IsNullOrEmpty(feed)) new Thread(() => FeedLoop(feed)) { IsBackground = true, Name = "ffstub feed" }.Start();
        string[] rest = new string[args.Length - 1];
        Array.Copy(args, 1, rest, 0, rest.Length);
        MethodInfo ep = app.EntryPoint;
        object r;
        try { r = ep.Invoke(null, ep.GetParameters().Length == 0 ? null : new object[] { rest }); }
        catch (TargetInvocationException ex) { Err("Main threw: " + ex.InnerException); r = 1; }
        // The program has saved its files by now. Leave without running finalizers (an undisposed
        // NotifyIcon's finalizer kills Mono after the X11 driver has shut down); this also ends the feed.
        Console.Out.Flush(); Console.Error.Flush();
        ffstub_exit(r is int ? (int)r : 0);
        return 0;
    }

    static void RestoreOs() { if (osField != null && realOs != null) { osField.SetValue(null, realOs); realOs = null; } }

    // ---- the dispatcher called by libffstub.so ----
    static IntPtr Dispatch(int op, IntPtr h, IntPtr a, IntPtr b, IntPtr c, IntPtr d, IntPtr e, IntPtr f, IntPtr buf, int len)
    {
        try
        {
            switch (op)
            {
                case OP_FIRST: RestoreOs(); return IntPtr.Zero;
                case OP_FIND: return Find(Utf8(buf, len), a.ToInt64());
                case OP_GETFG: return Foreground();
                // GetActiveWindow returns the foreground window only when it belongs to this
                // program, and 0 otherwise.
                case OP_GETACTIVE: { IntPtr w = Foreground(); return Control.FromHandle(w) != null ? w : IntPtr.Zero; }
                case OP_SHM:   // the hook DLL's side of FF_SHARED_MEMORY: a=0 read into buf, a=1 write buf (UTF-8)
                    if (a == IntPtr.Zero) { PutUtf8(buf, len, ReadSharedMemory() ?? ""); return new IntPtr(1); }
                    { string s = Utf8(buf, len); WriteSharedMemory(s); return new IntPtr(s.Length); }
            }
            Fake fk;
            lock (fakes) fakes.TryGetValue(h.ToInt64(), out fk);
            if (fk != null) return OnFake(fk, op, h, a, b, c, d, e, f, buf, len);
            Control ctl = h == IntPtr.Zero ? null : Control.FromHandle(h);
            // For a handle that is neither a fake nor a window of this program, IsWindow and
            // GetWindowRect return 0; every other call falls back to the library.
            if (ctl == null) return op == OP_POST ? NH : op == OP_ISWINDOW || op == OP_RECT ? IntPtr.Zero : NH;
            if (op == OP_POST) return Bool((bool)miPost.Invoke(null, new object[] { h, Enum.ToObject(tMsg, (int)a.ToInt64()), b, c }));
            return OnUI(ctl, () => OnOwn(ctl, op, h, a, b, c, d, e, f, buf, len));
        }
        catch (Exception ex) { Err("dispatch op " + op + " " + H(h) + ": " + ex); return NH; }
    }

    static IntPtr Bool(bool v) { return new IntPtr(v ? 1 : 0); }
    static IntPtr OnUI(Control c, Func<IntPtr> fn) { return c.InvokeRequired ? (IntPtr)c.Invoke(fn) : fn(); }

    static IntPtr Foreground()
    {
        lock (fakes) if (fakes.ContainsKey(fg.ToInt64())) return fg;
        Form af = Form.ActiveForm;
        return af != null && af.IsHandleCreated ? af.Handle : fg;
    }

    // key = "class\u0001title" (either may be empty); the next fake after the window `after` (0 = from the first)
    static IntPtr Find(string key, long after)
    {
        string[] k = key.Split('\u0001');
        bool past = after == 0;
        lock (fakes) foreach (var kv in fakes)
        {
            if (past && (k[0] == "" || kv.Value.Cls == k[0]) && (k[1] == "" || kv.Value.Title == k[1])) return new IntPtr(kv.Key);
            if (kv.Key == after) past = true;
        }
        return IntPtr.Zero;   // the stub then searches X11 (own windows and other processes) by title
    }

    static IntPtr OnOwn(Control ctl, int op, IntPtr h, IntPtr a, IntPtr b, IntPtr c, IntPtr d, IntPtr e, IntPtr f, IntPtr buf, int len)
    {
        Form frm = ctl as Form;
        Form top = ctl.FindForm() ?? frm;
        switch (op)
        {
            case OP_SEND: return (IntPtr)miSend.Invoke(null, new object[] { h, Enum.ToObject(tMsg, (int)a.ToInt64()), b, c });
            case OP_ISWINDOW: return Bool(!ctl.IsDisposed && ctl.IsHandleCreated);
            case OP_ENABLED: return Bool(ctl.Enabled);
            case OP_RECT:
                {
                    Rectangle r = ctl.Parent == null ? ctl.Bounds : ctl.Parent.RectangleToScreen(ctl.Bounds);
                    Marshal.Copy(new[] { r.Left, r.Top, r.Right, r.Bottom }, 0, buf, 4);
                    return new IntPtr(1);
                }
            // Every window of the program reports this one class name. On Windows, each window
            // reports the name of the class it was registered with.
            case OP_CLASS: PutUtf8(buf, len, "WindowsForms10.Window.8.app.0.ffstub"); return new IntPtr(1);
            case OP_TEXT: PutUtf8(buf, len, ctl.Text); return new IntPtr(1);
            case OP_SETFG:
            case OP_SETACTIVE:
                if (top != null) { fg = top.Handle; top.Activate(); }
                // SetActiveWindow here, and SetFocus below, return the handle they were given.
                // Windows returns the previously active or focused window instead.
                return op == OP_SETFG ? new IntPtr(1) : h;
            case OP_SETFOCUS: ctl.Focus(); return h;
            // Any nonzero show command simply makes the control visible. States such as minimized
            // or maximized are not applied.
            case OP_SHOW: { bool was = ctl.Visible; ctl.Visible = a.ToInt64() != 0; return Bool(was); }
            // No animation is played. Only the AW_HIDE bit is read, and it decides whether the
            // control ends up hidden or shown.
            case OP_ANIMATE: ctl.Visible = (b.ToInt64() & 0x10000) == 0; return new IntPtr(1);   // AW_HIDE
            // Only the LWA_ALPHA flag (2) is applied, as the form's Opacity. A colour key is
            // ignored, and child controls are left unchanged.
            case OP_LAYERED: if (frm != null && (d.ToInt64() & 2) != 0) frm.Opacity = b.ToInt64() / 255.0; return new IntPtr(1);
            case OP_SETPOS:
                {
                    long after = a.ToInt64(), fl = f.ToInt64();
                    // Of the insert-after values, only HWND_TOPMOST (-1) and HWND_NOTOPMOST (-2)
                    // are honoured. The only flags read are SWP_NOSIZE 1, SWP_NOMOVE 2,
                    // SWP_NOZORDER 4, SWP_SHOWWINDOW 0x40 and SWP_HIDEWINDOW 0x80.
                    if (frm != null && (fl & 4) == 0 && after == -1) frm.TopMost = true;
                    if (frm != null && (fl & 4) == 0 && after == -2) frm.TopMost = false;
                    if ((fl & 2) == 0) ctl.Location = new Point((int)b, (int)c);
                    if ((fl & 1) == 0) ctl.Size = new Size((int)d, (int)e);
                    if ((fl & 0x40) != 0) ctl.Visible = true;
                    if ((fl & 0x80) != 0) ctl.Visible = false;
                    return new IntPtr(1);
                }
        }
        return NH;
    }

    static IntPtr OnFake(Fake fk, int op, IntPtr h, IntPtr a, IntPtr b, IntPtr c, IntPtr d, IntPtr e, IntPtr f, IntPtr buf, int len)
    {
        switch (op)
        {
            case OP_POST: Log("PostMessage " + H(h) + " 0x" + a.ToInt64().ToString("x") + " " + b.ToInt64() + " " + c.ToInt64()); return new IntPtr(1);
            case OP_SEND:
                // A fake window processes no message: SendMessage only logs it and returns 0. The
                // one exception is 0x8004, for which the file name set by the feed is first
                // written to shared memory.
                if (a.ToInt64() == 0x8004) WriteSharedMemory(fk.FileName);   // FF_GET_FILENAME_TEXT: the hook answers
                Log("SendMessage " + H(h) + " 0x" + a.ToInt64().ToString("x") + " " + b.ToInt64() + " " + c.ToInt64() + SharedMemory());
                return IntPtr.Zero;
            // A fake window always counts as existing and enabled, unlike Windows, where IsWindow
            // fails once the window is gone.
            case OP_ISWINDOW: return new IntPtr(1);
            case OP_ENABLED: return new IntPtr(1);
            case OP_RECT: Marshal.Copy(new[] { fk.L, fk.T, fk.R, fk.B }, 0, buf, 4); return new IntPtr(1);
            case OP_CLASS: PutUtf8(buf, len, fk.Cls); return new IntPtr(1);
            case OP_TEXT: PutUtf8(buf, len, fk.Title); return new IntPtr(1);
            case OP_SETFG: Log("SetForegroundWindow " + H(h)); fg = h; return new IntPtr(1);
            case OP_SETACTIVE: Log("SetActiveWindow " + H(h)); fg = h; return h;
            case OP_SETFOCUS: Log("SetFocus " + H(h)); return h;
            case OP_SHOW: Log("ShowWindow " + H(h) + " " + a.ToInt64()); { bool was = fk.Visible; fk.Visible = a.ToInt64() != 0; return Bool(was); }
            case OP_ANIMATE: Log("AnimateWindow " + H(h) + " 0x" + b.ToInt64().ToString("x")); return new IntPtr(1);
            case OP_LAYERED: Log("SetLayeredWindowAttributes " + H(h) + " " + b.ToInt64()); return new IntPtr(1);
            case OP_SETPOS:
                {
                    long fl = f.ToInt64();
                    Log("SetWindowPos " + H(h) + " " + a.ToInt64() + " " + b.ToInt64() + " " + c.ToInt64() + " " + d.ToInt64() + " " + e.ToInt64() + " 0x" + fl.ToString("x"));
                    // Only the fake's stored rectangle changes. The z-order value and the show and
                    // hide flags are logged but have no effect.
                    if ((fl & 2) == 0) { int w = fk.R - fk.L, ht = fk.B - fk.T; fk.L = (int)b; fk.T = (int)c; fk.R = fk.L + w; fk.B = fk.T + ht; }
                    if ((fl & 1) == 0) { fk.R = fk.L + (int)d; fk.B = fk.T + (int)e; }
                    return new IntPtr(1);
                }
        }
        return NH;
    }

    // the hook's shared memory "FF_SHARED_MEMORY" (as clsControlSharedMemory lays it out: Int32 count,
    // then UTF-16LE characters at offset 4); in-process, so a named MemoryMappedFile is enough
    const string SHM = "FF_SHARED_MEMORY";
    static string SharedMemory() { string s = ReadSharedMemory(); return s == null ? "" : " shm=" + s; }

    static string ReadSharedMemory()
    {
        try
        {
            using (var m = MemoryMappedFile.OpenExisting(SHM))
            using (var v = m.CreateViewAccessor())
            {
                int n = v.ReadInt32(0);
                if (n < 0 || n > (v.Capacity - 4) / 2) return null;
                var ch = new char[n];
                v.ReadArray(4, ch, 0, n);
                return new string(ch);
            }
        }
        catch (Exception) { return null; }
    }

    static void WriteSharedMemory(string text)
    {
        using (var m = MemoryMappedFile.CreateOrOpen(SHM, 65536))
        using (var v = m.CreateViewAccessor())
        {
            char[] ch = text.ToCharArray();
            v.Write(0, ch.Length);
            v.WriteArray(4, ch, 0, ch.Length);
        }
    }

    static string Utf8(IntPtr p, int len)
    {
        if (p == IntPtr.Zero) return "";
        var b = new byte[len];
        Marshal.Copy(p, b, 0, len);
        return Encoding.UTF8.GetString(b);
    }

    static void PutUtf8(IntPtr buf, int len, string s)
    {
        byte[] b = Encoding.UTF8.GetBytes(s ?? "");
        int n = Math.Min(b.Length, len - 1);
        while (n > 0 && n < b.Length && (b[n] & 0xC0) == 0x80) n--;   // do not cut a character
        Marshal.Copy(b, 0, buf, n);
        Marshal.WriteByte(buf, n, 0);
    }

    // ---- the hook feed ----
    static void FeedLoop(string path)
    {
        try
        {
            while (true)
            {
                using (TextReader rd = path == "-" ? Console.In : new StreamReader(path, Encoding.UTF8))
                {
                    string line;
                    while ((line = rd.ReadLine()) != null)
                    {
                        try { if (!Command(line.Trim())) return; }
                        catch (Exception ex) { Err("feed: " + line + ": " + ex.Message); }
                    }
                }
                if (path == "-" || new FileInfo(path).Length > 0) return;   // a FIFO is reopened for the next writer
                Thread.Sleep(50);
            }
        }
        catch (Exception ex) { Err("feed ended: " + ex.Message); }
    }

    static bool Command(string line)
    {
        if (line.Length == 0 || line[0] == '#') return true;
        List<string> t = Split(line);
        string cmd = t[0];
        switch (cmd)
        {
            case "fakewin":
                lock (fakes) fakes[Num(t[1])] = new Fake { Cls = t[2], Title = t.Count > 3 ? t[3] : "", Path = t.Count > 4 ? t[4] : "", R = 400, B = 300 };
                break;
            case "rect":
                {
                    Fake fk; lock (fakes) fk = fakes[Num(t[1])];
                    fk.L = (int)Num(t[2]); fk.T = (int)Num(t[3]); fk.R = (int)Num(t[4]); fk.B = (int)Num(t[5]);
                    break;
                }
            case "foreground":
                {
                    IntPtr h = Target(t[1]);
                    Control c = Control.FromHandle(h);
                    fg = h;
                    if (c != null) c.BeginInvoke((Action)(() => { Form fm = c.FindForm(); if (fm != null) fm.Activate(); }));
                    break;
                }
            case "filename": { Fake fk; lock (fakes) fk = fakes[Num(t[1])]; fk.FileName = t.Count > 2 ? t[2] : ""; break; }
            case "close":
                lock (fakes) fakes.Remove(Num(t[1]));
                if (fg.ToInt64() == Num(t[1])) fg = IntPtr.Zero;
                break;
            case "copydata": CopyData(line.Length > 9 ? line.Substring(9) : ""); break;
            case "copydatax": CopyData(Unescape(line.Length > 10 ? line.Substring(10) : "")); break;
            case "post":
            case "send":
                {
                    IntPtr h = Target(t[1]);
                    IntPtr r = Deliver(cmd == "send", h, (uint)Num(t[2]), new IntPtr(Num(t[3])), new IntPtr(Num(t[4])));
                    if (cmd == "send") Log("send-result " + r.ToInt64());
                    break;
                }
            case "key": Key((int)Num(t[1]), t.Count > 2 ? t[2].ToLowerInvariant() : ""); break;
            case "sleep": Thread.Sleep((int)Num(t[1])); break;
            case "mark": Log("mark " + line.Substring(4).Trim()); break;
            case "quit": Deliver(false, Target("main"), 0x111, new IntPtr(90000), IntPtr.Zero); return false;
            default: Err("unknown feed command: " + line); break;
        }
        return true;
    }

    // host = the window given to StartHook/UpdateHook; main = MainForm.hMainForm; else a number
    static IntPtr Target(string s)
    {
        for (int i = 0; i < 200; i++)   // wait up to 20 s for the program to create it
        {
            IntPtr h = s == "host" ? ffstub_host() : s == "main" ? MainHandle() : new IntPtr(Num(s));
            if (h != IntPtr.Zero || (s != "host" && s != "main")) return h;
            Thread.Sleep(100);
        }
        throw new Exception("no window for " + s);
    }

    static IntPtr MainHandle()
    {
        // not before StartHook: reading the field first would run MainForm's static initializer (and create
        // its static frmFolderList) on this thread
        if (ffstub_host() == IntPtr.Zero) return IntPtr.Zero;
        Type t = app.GetType("f_footmark.MainForm");
        FieldInfo fi = t == null ? null : t.GetField("hMainForm", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        return fi == null ? IntPtr.Zero : (IntPtr)fi.GetValue(null);
    }

    static IntPtr Deliver(bool send, IntPtr h, uint msg, IntPtr w, IntPtr l)
    {
        Control c = Control.FromHandle(h);
        if (c == null) throw new Exception("not a window of this program: " + H(h));
        object m = Enum.ToObject(tMsg, (int)msg);
        if (!send) { miPost.Invoke(null, new object[] { h, m, w, l }); return IntPtr.Zero; }
        return OnUI(c, () => (IntPtr)miSend.Invoke(null, new object[] { h, m, w, l }));
    }

    // the hook's report: synchronous WM_COPYDATA to the host, UTF-8 bytes, cbData = byte count
    static void CopyData(string text)
    {
        byte[] b = Encoding.UTF8.GetBytes(text);
        IntPtr data = Marshal.AllocHGlobal(b.Length + 1), cds = Marshal.AllocHGlobal(3 * IntPtr.Size);
        try
        {
            Marshal.Copy(b, 0, data, b.Length);
            Marshal.WriteByte(data, b.Length, 0);
            Marshal.WriteIntPtr(cds, 0, IntPtr.Zero);                 // dwData
            Marshal.WriteInt32(cds, IntPtr.Size, b.Length);           // cbData
            Marshal.WriteIntPtr(cds, 2 * IntPtr.Size, data);          // lpData
            Deliver(true, Target("host"), 0x4A, IntPtr.Zero, cds);
        }
        finally { Marshal.FreeHGlobal(cds); Marshal.FreeHGlobal(data); }
    }

    // replay a key through the WH_KEYBOARD_LL proc, on the UI thread; mods like "shift+ctrl" are shown
    // to Control.ModifierKeys through Mono's X11 keyboard state
    static void Key(int vk, string mods)
    {
        Control host = Control.FromHandle(Target("host"));
        OnUI(host, () =>
        {
            SetMods(mods, true);
            int alt = Array.IndexOf(mods.Split('+', ','), "alt") >= 0 ? 1 : 0;
            try { ffstub_call_hook(1, vk, alt); ffstub_call_hook(0, vk, alt); }
            finally { SetMods(mods, false); }
            return IntPtr.Zero;
        });
    }

    static void SetMods(string mods, bool down)
    {
        if (mods.Length == 0) return;
        try
        {
            object kb = swf.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var table = (byte[])kb.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(kb);
            foreach (string m in mods.Split('+', ','))
            {
                int vk = m == "shift" ? 0x10 : m == "ctrl" || m == "control" ? 0x11 : m == "alt" ? 0x12 : 0;
                if (vk != 0) table[vk] = (byte)(down ? 0x80 : 0);
            }
        }
        catch (Exception ex) { Err("modifier keys: " + ex.Message); }
    }

    static long Num(string s)
    {
        s = s.Trim();
        bool neg = s.StartsWith("-");
        if (neg) s = s.Substring(1);
        long v = s.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt64(s.Substring(2), 16) : long.Parse(s);
        return neg ? -v : v;
    }

    static List<string> Split(string line)
    {
        var r = new List<string>();
        var sb = new StringBuilder();
        bool q = false, any = false;
        foreach (char ch in line)
        {
            if (ch == '"') { q = !q; any = true; }
            else if (ch == ' ' && !q) { if (any) r.Add(sb.ToString()); sb.Length = 0; any = false; }
            else { sb.Append(ch); any = true; }
        }
        if (any) r.Add(sb.ToString());
        return r;
    }

    static string Unescape(string s)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
            char c = s[++i];
            if (c == 't') sb.Append('\t'); else if (c == 'n') sb.Append('\n'); else if (c == 'r') sb.Append('\r');
            else if (c == '0') sb.Append('\0');
            else if (c == 'x' && i + 2 < s.Length) { sb.Append((char)Convert.ToInt32(s.Substring(i + 1, 2), 16)); i += 2; }
            else sb.Append(c);
        }
        return sb.ToString();
    }
}
