using System;
using System.Web;

namespace peldarel.start
{
	/// <summary>
	/// Utility类
	/// </summary>
	public class UtilsCache
	{
		#region 添加cache
		/// <summary>
		/// 添加缓存
		/// </summary>
		/// <param name="cacheName">cachekey</param>
		/// <param name="data">要缓存的数据</param>
		public static void Add(string cacheName, object data)
		{
			// Null binds to the string overload, so this goes through the file-dependency path
			// with hours 0.
			Add(cacheName, data, null);
		}

		/// <summary>
		/// 添加缓存,限制小时
		/// </summary>
		/// <param name="key">cachekey</param>
		/// <param name="data">要缓存的数据</param>
		/// <param name="timeout">数据到期的小时数，为0：永不移动</param>
		public static void Add(string key, object data, int timeout)
		{
			// Hour 0 means no expiry; otherwise the time is absolute, e.g. timeout 2 at 10:00
			// expires at 12:00.
			System.DateTime expiration = timeout == 0 ? System.Web.Caching.Cache.NoAbsoluteExpiration : System.DateTime.Now.AddHours(timeout);
			// Insert replaces any entry already under this key. High priority makes eviction under
			// memory pressure less likely but still possible.
			System.Web.HttpRuntime.Cache.Insert(key, data, null, expiration, System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.High, null);
		}

		/// <summary>
		/// 添加缓存时设置文件关系
		/// </summary>
		/// <param name="cacheName">cachekey</param>
		/// <param name="data">要缓存的数据</param>
		/// <param name="fileName">文件路径</param>
		public static void Add(string cacheName, object data, string fileName)
		{
			Add(cacheName, data, fileName, 0);
		}

		/// <summary>
		/// 添加缓存时设置文件关系
		/// </summary>
		/// <param name="cacheName">cachekey</param>
		/// <param name="data">要缓存的数据</param>
		/// <param name="fileName">文件路径</param>
		/// <param name="hours">为0时不限制小时</param>
		public static void Add(string cacheName, object data, string fileName, int hours)
		{
			if (hours == 0)
				System.Web.HttpRuntime.Cache.Insert(cacheName, data, new System.Web.Caching.CacheDependency(fileName));
			else
				System.Web.HttpRuntime.Cache.Insert(cacheName, data, new System.Web.Caching.CacheDependency(fileName), System.DateTime.Now.AddHours(hours), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.High, null);
		}
		#endregion

		#region 删除cache
		/// <summary>
		/// 判断cache是否存在
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static bool Exists(string key)
		{
			// The entry can expire between this check and a later Value call, so callers should
			// still check Value for null.
			return System.Web.HttpRuntime.Cache[key] != null;
		}

		/// <summary>
		/// 获取缓存的值
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static object Value(string key)
		{
			return System.Web.HttpRuntime.Cache[key];
		}

		/// <summary>
		/// 删除指定的cache
		/// </summary>
		/// <param name="key"></param>
		public static void Delete(string key)
		{
			// Removing a key that is not present does nothing.
			System.Web.HttpRuntime.Cache.Remove(key);
		}
		#endregion
	}
}
