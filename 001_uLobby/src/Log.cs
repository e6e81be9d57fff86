/*
 * Routes log messages by level and flag either to replaceable writer delegates or to defaults that
 * prefix "uLobby: " and pass the joined arguments to Unity's Debug log. Each public method selects
 * its level and writer pair and hands off to Write, which makes the filtering decision.
 */
namespace uLobby
{
	public class Log
	{
		public const bool isDebugBuild = false;

		/// <summary>
		/// Leaving a writer null selects the matching default writer.
		/// </summary>
		public static Log.Writer errorWriter = null;
		public static Log.Writer warningWriter = null;
		public static Log.Writer infoWriter = null;
		public static Log.Writer debugWriter = null;

		/// <summary>
		/// With the default Error setting, only Error calls are written.
		/// </summary>
		public static LogLevel minLevel = LogLevel.Error;
		public const int LEVELS = 4;
		private static LogFlags[] levelToFlags;
		private static Log.Writer defaultErrorWriter;
		private static Log.Writer defaultWarningWriter;
		private static Log.Writer defaultInfoWriter;
		private static Log.Writer defaultDebugWriter;
		public delegate void Writer(LogFlags flags, object[] args);

		static Log()
		{
			// One mask per level from Error to Debug, indexed by level minus one; every mask
			// starts with all flags on.
			levelToFlags = new LogFlags[] { LogFlags.All, LogFlags.All, LogFlags.All, LogFlags.All };
			defaultErrorWriter = DefaultErrorWriter;
			defaultWarningWriter = DefaultWarningWriter;
			defaultInfoWriter = DefaultInfoWriter;
			defaultDebugWriter = DefaultDebugWriter;
		}

		static void DefaultErrorWriter(LogFlags flags, object[] args) { UnityEngine.Debug.LogError("uLobby: " + string.Concat(args)); }

		static void DefaultWarningWriter(LogFlags flags, object[] args) { UnityEngine.Debug.LogWarning("uLobby: " + string.Concat(args)); }

		static void DefaultInfoWriter(LogFlags flags, object[] args) { UnityEngine.Debug.Log("uLobby: " + string.Concat(args)); }

		static void DefaultDebugWriter(LogFlags flags, object[] args) { UnityEngine.Debug.Log("uLobby: " + string.Concat(args)); }

		/// <summary>
		/// Writes when the level is at or above minLevel and one of the flags is on for that level.
		/// </summary>
		static void Write(LogLevel level, Writer writer, Writer defaultWriter, LogFlags flags, object[] args)
		{
			// Levels are numbered Error 1 to Debug 4, so the test passes for the given level and
			// every lower number; with minLevel Warning (2), an Info call (3) fails 3 <= 2 and is
			// dropped.
			if (level <= minLevel && (levelToFlags[(int)level - 1] & flags) != 0)
				(writer ?? defaultWriter)(flags, args);
		}

		public static void Debug(LogFlags flags, params object[] args) { Write(LogLevel.Debug, debugWriter, defaultDebugWriter, flags, args); }

		public static void Info(LogFlags flags, params object[] args) { Write(LogLevel.Info, infoWriter, defaultInfoWriter, flags, args); }

		public static void Warning(LogFlags flags, params object[] args) { Write(LogLevel.Warning, warningWriter, defaultWarningWriter, flags, args); }

		public static void Error(LogFlags flags, params object[] args) { Write(LogLevel.Error, errorWriter, defaultErrorWriter, flags, args); }
	}
}
