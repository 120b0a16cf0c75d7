// Stand-in for java.lang.Runtime and java.lang.Process: memory figures from the GC, shutdown hooks on
// process exit, and exec over System.Diagnostics.Process with the three standard streams.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace java.lang
{
	public class Runtime : Object
	{
		private static readonly Runtime runtime = new Runtime();
		private readonly List<Thread> hooks = new List<Thread>();
		private bool hooked;

		private Runtime()
		{
		}

		public static Runtime getRuntime() => runtime;

		public virtual int availableProcessors() => Environment.ProcessorCount;

		public virtual long freeMemory()
		{
			long total = totalMemory();
			return global::System.Math.Max(0, total - GC.GetTotalMemory(false));
		}

		public virtual long totalMemory()
		{
			using (global::System.Diagnostics.Process p = global::System.Diagnostics.Process.GetCurrentProcess())
			{
				return global::System.Math.Max(p.WorkingSet64, GC.GetTotalMemory(false));
			}
		}

		public virtual long maxMemory() => Environment.Is64BitProcess ? long.MaxValue : int.MaxValue;

		public virtual void gc() => GC.Collect();

		public virtual void runFinalization() => GC.WaitForPendingFinalizers();

		public virtual void exit(int status)
		{
			RunHooks();
			Environment.Exit(status);
		}

		public virtual void halt(int status)
		{
			// Environment.Exit raises ProcessExit, so hooks added through addShutdownHook still
			// run here, unlike Java, whose halt runs no shutdown hooks.
			Environment.Exit(status);
		}

		public virtual void addShutdownHook(Thread hook)
		{
			lock (hooks)
			{
				// Only a duplicate is refused here; Java also throws IllegalArgumentException for
				// a hook thread that is already started, and IllegalStateException once shutdown
				// has begun.
				if (hooks.Contains(hook))
				{
					throw new IllegalArgumentException("Hook previously registered");
				}
				hooks.Add(hook);
				if (!hooked)
				{
					hooked = true;
					AppDomain.CurrentDomain.ProcessExit += (s, e) => RunHooks();
				}
			}
		}

		public virtual bool removeShutdownHook(Thread hook)
		{
			lock (hooks)
			{
				return hooks.Remove(hook);
			}
		}

		private void RunHooks()
		{
			Thread[] toRun;
			lock (hooks)
			{
				toRun = hooks.ToArray();
				hooks.Clear();
			}
			foreach (Thread t in toRun)
			{
				t.start();
			}
			foreach (Thread t in toRun)
			{
				t.join();
			}
		}

		public virtual Process exec(string command) => exec(command, null, null);

		public virtual Process exec(string command, string[] envp) => exec(command, envp, null);

		public virtual Process exec(string command, string[] envp, java.io.File dir)
		{
			if (command == null)
			{
				throw new NullPointerException();
			}
			List<string> args = new List<string>();
			foreach (string s in command.Split(new[] { ' ', '\t', '\n', '\r', '\f' }, StringSplitOptions.RemoveEmptyEntries))
			{
				args.Add(s);
			}
			if (args.Count == 0)
			{
				throw new IllegalArgumentException("Empty command");
			}
			return exec(args.ToArray(), envp, dir);
		}

		public virtual Process exec(string[] cmdarray) => exec(cmdarray, null, null);

		public virtual Process exec(string[] cmdarray, string[] envp) => exec(cmdarray, envp, null);

		public virtual Process exec(string[] cmdarray, string[] envp, java.io.File dir)
		{
			if (cmdarray == null || cmdarray.Length == 0)
			{
				// A null array gives IndexOutOfBoundsException in this stub, unlike Java, which
				// throws NullPointerException for null and keeps IndexOutOfBoundsException for an
				// empty array.
				throw new IndexOutOfBoundsException();
			}
			ProcessStartInfo psi = new ProcessStartInfo(cmdarray[0])
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				CreateNoWindow = true
			};
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			for (int i = 1; i < cmdarray.Length; i++)
			{
				if (i > 1)
				{
					sb.Append(' ');
				}
				sb.Append(Quote(cmdarray[i]));
			}
			psi.Arguments = sb.ToString();
			if (dir != null)
			{
				psi.WorkingDirectory = dir.getAbsolutePath();
			}
			if (envp != null)
			{
				psi.EnvironmentVariables.Clear();
				foreach (string kv in envp)
				{
					int eq = kv.IndexOf('=');
					if (eq > 0)
					{
						psi.EnvironmentVariables[kv.Substring(0, eq)] = kv.Substring(eq + 1);
					}
				}
			}
			try
			{
				return new Process(global::System.Diagnostics.Process.Start(psi));
			}
			catch (global::System.ComponentModel.Win32Exception e)
			{
				throw (Throwable)IKVM.Runtime.ByteCodeHelper.Named("java.io.IOException", "Cannot run program \"" + cmdarray[0] + "\": " + e.Message);
			}
		}

		// One argument as the command line of the started program reads it back.
		private static string Quote(string arg)
		{
			if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
			{
				return arg;
			}
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder("\"");
			int backslashes = 0;
			foreach (char c in arg)
			{
				if (c == '\\')
				{
					backslashes++;
					continue;
				}
				if (c == '"')
				{
					sb.Append('\\', backslashes * 2 + 1);
				}
				else
				{
					sb.Append('\\', backslashes);
				}
				backslashes = 0;
				sb.Append(c);
			}
			sb.Append('\\', backslashes * 2);
			return sb.Append('"').ToString();
		}
	}

	public class Process : Object
	{
		private readonly global::System.Diagnostics.Process process;
		private readonly java.io.OutputStream stdin;
		private readonly java.io.InputStream stdout;
		private readonly java.io.InputStream stderr;

		protected Process()
		{
		}

		internal Process(global::System.Diagnostics.Process process)
		{
			this.process = process;
			stdin = new ikvm.io.OutputStreamWrapper(process.StandardInput.BaseStream);
			stdout = new ikvm.io.InputStreamWrapper(process.StandardOutput.BaseStream);
			stderr = new ikvm.io.InputStreamWrapper(process.StandardError.BaseStream);
		}

		public virtual java.io.OutputStream getOutputStream() => stdin;

		public virtual java.io.InputStream getInputStream() => stdout;

		public virtual java.io.InputStream getErrorStream() => stderr;

		public virtual int waitFor()
		{
			process.WaitForExit();
			return process.ExitCode;
		}

		public virtual int exitValue()
		{
			if (!process.HasExited)
			{
				throw new IllegalThreadStateException("process hasn't exited");
			}
			return process.ExitCode;
		}

		public virtual bool isAlive() => !process.HasExited;

		public virtual void destroy()
		{
			try
			{
				if (!process.HasExited)
				{
					process.Kill();
				}
			}
			catch (InvalidOperationException)
			{
			}
		}

		public virtual Process destroyForcibly()
		{
			destroy();
			return this;
		}
	}
}
