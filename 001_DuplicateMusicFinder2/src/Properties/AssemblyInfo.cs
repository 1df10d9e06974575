// log4net 从 App.config 读取配置（日志文件位于 %CONFIGROOT% 之下）
[assembly: log4net.Config.XmlConfigurator(Watch = false)]
