// log4net reads its settings from log4net.config in the program folder when AppInfo.Log is created.
[assembly: log4net.Config.XmlConfigurator(ConfigFile = "log4net.config")]
