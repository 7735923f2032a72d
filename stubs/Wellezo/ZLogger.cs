// Stand-in for the Wellezo SDK's logger (Wellezo.Core.ZLogger). Not the SDK's code: the rules in
// force route each message, by its logger's name and its level, to the appenders registered by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Wellezo.Core.Util { }

namespace Wellezo.Core.ZLogger
{
	public enum LogLevel
	{
		Trace,
		Debug,
		Info,
		Warning,
		Error,
	}

	public interface IAppender
	{
		void WriteMessage(LogLevel level, string name, string message, Exception e = null);
	}

	public class Config
	{
		private static readonly Dictionary<string, IAppender> appenders = new Dictionary<string, IAppender>();
		private readonly LogConfig[] rules;

		/// <summary>The rules in force: none until set, so messages go nowhere.</summary>
		public static Config Current { get; set; } = new Config(new LogConfig[0]);

		public Config(LogConfig[] logConfigs)
		{
			rules = logConfigs;
		}

		public static void RegisterAppender(string name, IAppender appender)
		{
			appenders[name] = appender;
		}

		/// <summary>Hands the message once to each registered appender named by a rule that admits it.</summary>
		internal static void Write(LogLevel level, string name, string message)
		{
			foreach (string appender in Current.rules.Where(r => r.Admits(level, name)).SelectMany(r => r.appenderNames).Distinct())
				if (appenders.TryGetValue(appender, out IAppender a))
					a.WriteMessage(level, name, message);
		}

		public class LogConfig
		{
			private readonly bool enabled;
			private readonly LogLevel level;
			private readonly Regex pattern;
			internal readonly HashSet<string> appenderNames;

			/// <summary>An enabled rule admits messages at its level or above from loggers whose whole name
			/// matches the pattern. The game passes only null as the last argument; it is not used here.</summary>
			public LogConfig(bool enabled, LogLevel level, string loggerNamePattern, HashSet<string> appenderNames, object unused)
			{
				this.enabled = enabled;
				this.level = level;
				pattern = new Regex("^(?:" + loggerNamePattern + ")$");
				this.appenderNames = appenderNames;
			}

			internal bool Admits(LogLevel messageLevel, string name)
			{
				return enabled && messageLevel >= level && pattern.IsMatch(name);
			}
		}
	}
}
