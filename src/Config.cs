/*
 * Reads and writes the site's XML configuration files under App_Data. The file name also serves as
 * the cache key. Entity<T> returns a cached instance; on a miss it loads the file, or falls back
 * to a new default object. The per-language readers first pass the base name through
 * FileNameLanguage, which picks either the language file or the default one. Saving runs the other
 * way: EntityForm copies only the posted form fields onto a loaded object, the object is
 * serialized back to its file, and for language files the cache entry is deleted.
 */
namespace peldarel.start
{
    #region 引用命名
    using System;
    using System.IO;
    using System.Text;
    using System.Collections.Specialized;
    using peldarel.start.DAL;
    #endregion

    /// <summary>
    /// 配置文件读取与保存(App_Data/名称.config，XML序列化)
    /// 多语言配置(System、Service、Pager)：默认语言为 名称.config，其它语言为 名称_语言.config，
    /// 其它语言的文件不存在时读取默认语言的文件
    /// </summary>
    public class Config
    {
        #region 文件
        /// <summary>
        /// 配置文件的物理路径 ~/App_Data/名称.config
        /// </summary>
        /// <param name="name">文件名称(不含扩展名)</param>
        public static string FilePath(string name)
        {
            return UtilsRequest.MapPath("~/App_Data/" + name + ".config");
        }
        /// <summary>
        /// 多语言配置的文件名称
        /// </summary>
        /// <param name="name">文件名称</param>
        /// <param name="language">语言(空或默认语言时为默认语言的文件)</param>
        /// <param name="isSave">保存时返回该语言的文件，读取时该语言的文件不存在则返回默认语言的文件</param>
        private static string FileNameLanguage(string name, string language, bool isSave)
        {
            // The default language, given either as the empty string or as the configured
            // LanguageDef, always maps to the bare name, for example ConfigSystem.
            if (language == string.Empty || language == EntityConfigSetting().LanguageDef) return name;
            //只接受已设置的语言
            bool isLanguage = false;
            // A language code that is not among the configured languages also falls back to the
            // bare name, on save as well as on read, so no file is ever created for it.
            foreach (ModelKey key in SysLanguage.List(string.Empty))
            {
                if (key.Key == language) isLanguage = true;
            }
            if (!isLanguage) return name;
            string fileName = name + "_" + language;
            // Example: with name ConfigSystem and a configured, non-default language en, a save
            // gets ConfigSystem_en. A read gets ConfigSystem_en only if that file exists,
            // otherwise ConfigSystem.
            if (isSave || File.Exists(FilePath(fileName))) return fileName;
            return name;
        }
        #endregion

        #region 读取
        /// <summary>
        /// 读取配置(缓存名称与文件名称相同，缓存依赖该文件，文件改动后重新读取)
        /// 返回的是缓存中的对象
        /// </summary>
        /// <param name="fileName">文件名称</param>
        public static T Entity<T>(string fileName) where T : class, new()
        {
            // A cache hit skips the file entirely; because the key is the file name, each language
            // file is cached separately from the default one.
            T entity = UtilsCache.Value(fileName) as T;
            if (entity == null)
            {
                string path = Config.FilePath(fileName);
                entity = UtilsData.SerializerLoad(typeof(T), path) as T;
                //文件不存在或错误时取默认值
                if (entity == null) entity = new T();
                // The physical path is passed with the entry so that the cache entry is tied to
                // that file.
                UtilsCache.Add(fileName, entity, path);
            }
            return entity;
        }
        /// <summary>
        /// 系统设置(安装、语言)
        /// </summary>
        public static ModelConfigSetting EntityConfigSetting()
        {
            return Entity<ModelConfigSetting>("ConfigSetting");
        }
        /// <summary>
        /// 网站信息
        /// </summary>
        /// <param name="language">语言</param>
        public static ModelConfigSystem EntityConfigSystem(string language)
        {
            return Entity<ModelConfigSystem>(FileNameLanguage("ConfigSystem", language, false));
        }
        /// <summary>
        /// 客服设置
        /// </summary>
        /// <param name="language">语言</param>
        public static ModelConfigService EntityConfigService(string language)
        {
            return Entity<ModelConfigService>(FileNameLanguage("ConfigService", language, false));
        }
        /// <summary>
        /// 分页设置(每次从文件读取新对象，调用者会改写记录数、页码、链接)
        /// </summary>
        /// <param name="language">语言</param>
        public static ModelConfigPager EntityConfigPager(string language)
        {
            // Loaded straight from the file on every call rather than through Entity<T>, so each
            // caller gets its own object and no cached one is shared.
            ModelConfigPager entity = UtilsData.SerializerLoad(typeof(ModelConfigPager), FilePath(FileNameLanguage("ConfigPager", language, false))) as ModelConfigPager;
            if (entity == null) entity = new ModelConfigPager();
            return entity;
        }
        /// <summary>
        /// 上传设置
        /// </summary>
        public static ModelConfigFile EntityConfigFile()
        {
            return Entity<ModelConfigFile>("ConfigFile");
        }
        #endregion

        #region 表单
        /// <summary>
        /// 只把表单里提交了的字段赋值给对象，没有提交的字段保留原值
        /// </summary>
        /// <param name="entity">对象</param>
        /// <param name="columns">字段(逗号分隔)</param>
        private static T EntityForm<T>(T entity, string columns)
        {
            NameValueCollection form = UtilsRequest.HttpForm();
            StringBuilder posted = new StringBuilder();
            // Example: with columns A,B,C and only A and C in the form, posted becomes A,C and B
            // keeps its current value. A field posted as an empty string still counts as posted.
            foreach (string column in columns.Split(','))
            {
                if (form[column] != null) posted.Append(posted.Length > 0 ? "," : "").Append(column);
            }
            // When none of the listed columns was posted, the object is returned untouched.
            if (posted.Length > 0) entity = UtilsData.GetEntityForm<T>(entity, posted.ToString());
            return entity;
        }
        /// <summary>
        /// 保存多语言配置(后台当前语言)
        /// </summary>
        /// <param name="name">文件名称</param>
        /// <param name="columns">字段(逗号分隔)</param>
        private static bool SaveLanguage<T>(string name, string columns) where T : class, new()
        {
            string language = MyLanguages.AdminGet();
            //从文件读取新对象，避免改动默认语言缓存中的对象
            T entity = UtilsData.SerializerLoad(typeof(T), FilePath(FileNameLanguage(name, language, false))) as T;
            if (entity == null) entity = new T();
            entity = EntityForm<T>(entity, columns);
            // The target name is worked out again with isSave true, so it can differ from the file
            // just read.
            string fileName = FileNameLanguage(name, language, true);
            bool submit = UtilsData.SerializerSave(entity, FilePath(fileName));
            // Dropping the cache entry under the saved name makes the next Entity<T> call reload
            // it. The return value reflects only the write.
            UtilsCache.Delete(fileName);
            return submit;
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存基础配置
        /// </summary>
        /// <param name="mode">1 IP设置，2 授权，3 锁定当前IP，4 安装网站设置，5 手机版，7 锁定安装页面，8 授权密钥</param>
        public static bool SaveConfigBase(int mode)
        {
            ModelConfigBase entity = ConfigBase.Entity;
            // Modes 1, 4 and 5 copy posted fields, 2 and 8 set only the key, 3 adds the caller's
            // IP, and 7 writes ConfigSetting instead of ConfigBase. Mode 6 and any other value
            // save nothing and return false.
            switch (mode)
            {
                case 1:
                    entity = EntityForm<ModelConfigBase>(entity, "IPLockedCount,IPList,IPText");
                    break;
                case 2:
                case 8:
                    //只保存表单提交的密钥，不生成密钥
                    string cdkey = UtilsRequest.FormString("CDKey");
                    // An empty or missing CDKey ends the call with false, and nothing is written.
                    if (cdkey == string.Empty) return false;
                    entity.CDKey = cdkey;
                    break;
                case 3:
                    //登录失败超限，屏蔽当前IP
                    string ip = UtilsRequest.IP();
                    if (("," + entity.IPList + ",").IndexOf("," + ip + ",") == -1)
                        entity.IPList = entity.IPList == string.Empty ? ip : entity.IPList + "," + ip;
                    break;
                case 4:
                    entity = EntityForm<ModelConfigBase>(entity, "Host,TemplatesItem,IsTemplatesItem,UrlType,IsMobile,MobileHost,TemplatesMobileItem,IsTemplatesMobileItem");
                    break;
                case 5:
                    entity = EntityForm<ModelConfigBase>(entity, "IsMobile,MobileHost,TemplatesMobileItem,IsTemplatesMobileItem");
                    break;
                case 7:
                    //安装页面由 ConfigSetting 的 IsInstall 锁定
                    ModelConfigSetting setting = EntityConfigSetting();
                    setting.IsInstall = true;
                    return UtilsData.SerializerSave(setting, FilePath("ConfigSetting"));
                default:
                    return false;
            }
            return UtilsData.SerializerSave(entity, FilePath("ConfigBase"));
        }
        /// <summary>
        /// 保存系统设置
        /// </summary>
        /// <param name="mode">1 语言设置，3 授权密钥通过时重新开放安装页面，4 安装网站设置</param>
        public static bool SaveConfigSetting(int mode)
        {
            ModelConfigSetting entity = EntityConfigSetting();
            // Modes 1 and 4 copy posted fields, and mode 3 clears IsInstall without reading the
            // form. Any other mode returns false without saving.
            switch (mode)
            {
                case 1:
                    entity = EntityForm<ModelConfigSetting>(entity, "IsXss,LanguageDef,Languages,LanguageText");
                    break;
                case 3:
                    entity.IsInstall = false;
                    break;
                case 4:
                    entity = EntityForm<ModelConfigSetting>(entity, "LanguageDef,Languages");
                    break;
                default:
                    return false;
            }
            return UtilsData.SerializerSave(entity, FilePath("ConfigSetting"));
        }
        /// <summary>
        /// 保存网站信息(后台当前语言)
        /// </summary>
        /// <param name="mode">1 网站信息，2 SEO，3 手机版</param>
        public static bool SaveConfigSystem(int mode)
        {
            // All three modes write the same language file for ConfigSystem, each with a different
            // set of fields. Fields outside that set keep the values read from the file.
            switch (mode)
            {
                case 1:
                    return SaveLanguage<ModelConfigSystem>("ConfigSystem", "WebName,WebLogo,WebLogos,Notice,Copyright,Statistics,Share");
                case 2:
                    return SaveLanguage<ModelConfigSystem>("ConfigSystem", "MetaTitle,MetaKeywords,MetaDescription");
                case 3:
                    return SaveLanguage<ModelConfigSystem>("ConfigSystem", "MobileName,MobileLogo");
            }
            return false;
        }
        /// <summary>
        /// 保存上传设置
        /// </summary>
        public static bool SaveConfigFile()
        {
            // Not per-language: the single ConfigFile file is overwritten for all languages.
            ModelConfigFile entity = EntityForm<ModelConfigFile>(EntityConfigFile(), "FileExtension,FileMaxSize");
            return UtilsData.SerializerSave(entity, FilePath("ConfigFile"));
        }
        /// <summary>
        /// 保存分页设置(后台当前语言)
        /// </summary>
        public static bool SaveConfigPager()
        {
            return SaveLanguage<ModelConfigPager>("ConfigPager", "PageSize,NumberCount,ShowPager,ShowFirstLastText,ShowPrevNextText,ShowCustomHtml,ShowNumberHtml,ShowSelect,FirstText,PrevText,NextText,LastText,CustomHtml");
        }
        /// <summary>
        /// 保存客服设置(后台当前语言)
        /// </summary>
        public static bool SaveConfigService()
        {
            return SaveLanguage<ModelConfigService>("ConfigService", "ServiceQQ,ServiceTel,ServiceEmail");
        }
        #endregion
    }
}
