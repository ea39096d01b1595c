using log4net;
using log4net.Config;
using System.IO;
using System.Reflection;

namespace IdServer
{
    /// <summary>
    /// Holds the log4net logger of the token server, configured from log4net.config.
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// Gets the logger instance.
        /// </summary>
        public static ILog LogInstance { get; } = CreateLogger();

        private static ILog CreateLogger()
        {
            var repository = LogManager.GetRepository(Assembly.GetExecutingAssembly());
            XmlConfigurator.Configure(repository, new FileInfo(Path.Combine(System.AppContext.BaseDirectory, "log4net.config")));
            return LogManager.GetLogger(typeof(LogHelper));
        }
    }
}
