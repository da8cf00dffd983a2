/*
 * Wraps four group calls of the RongCloud server API (create, join, quit and dismiss) behind one
 * object that holds the app key and secret. Each list overload converts its list to an array and
 * hands off to the array overload. That overload checks its arguments and returns false without
 * any request when they are missing. It then builds form-encoded parameters with one userId entry
 * per member plus the group fields, posts them to RongCloud.RongCloudUri plus the endpoint path,
 * and parses the reply into RongCloudCodeSuccessReslut. The instance keeps no state beyond its
 * credentials, so the calls need no particular order.
 */
using System.Collections.Generic;
using RestSharp;
using System.Collections.Specialized;
using Newtonsoft.Json;
using static PC_CCDP.tech.chat.RongCloudFunctions;

namespace PC_CCDP.tech.chat
{
	/// <summary>
	/// 融云群组通知，实现直接加入，直接解散
	/// </summary>
	public class RongCloudGroup
	{
		/// <summary>
		/// The app key and secret are set once in the constructor and passed to every ExecutePost
		/// call along with the request.
		/// </summary>
		private readonly string _mAppKey;
		private readonly string _mAppSecret;

		public RongCloudGroup(string appKey, string appSecret)
		{
			_mAppKey = appKey;
			_mAppSecret = appSecret;
		}

		/// <summary>
		/// 创建群
		/// </summary>
		/// <param name="userIds">成员列表</param>
		/// <param name="groupId">群编号</param>
		/// <param name="groupName">群名称</param>
		/// <returns></returns>
		public bool Create(List<string> userIds, string groupId, string groupName)
		{
			// Converts the list and leaves all checks and the request to the array overload.
			return Create(userIds.ToArray(), groupId, groupName);
		}

		/// <summary>
		/// 创建群
		/// </summary>
		/// <param name="userId">成员列表</param>
		/// <param name="groupId">群编号</param>
		/// <param name="groupName">群名称</param>
		/// <returns></returns>
		public bool Create(string[] userId, string groupId, string groupName)
		{
            // A null member array rejects the call before any request; an empty array passes and
            // posts only the group fields.
            if (null == userId)
            {
				return false;
            }
			if (string.IsNullOrEmpty(groupId) || string.IsNullOrEmpty(groupName))
            {
				return false;
            }

			NameValueCollection parameters = new NameValueCollection();
            // NameValueCollection.Add keeps repeated keys, so three members give one userId key
            // holding three values in input order.
            foreach (var item in userId)
            {
				parameters.Add("userId", item);
            }
			parameters.Add("groupId", groupId);
			parameters.Add("groupName", groupName);

			// Ok is true only when the parsed code is 200, so any other code in the reply makes
			// this return false.
			RongCloudCodeSuccessReslut result = JsonHelper.JsonStringToObject<RongCloudCodeSuccessReslut>(HttpClient.ExecutePost(_mAppKey, _mAppSecret, RongCloud.RongCloudUri + "/group/create.json", UrlHelper.Parameters(parameters), "application/x-www-form-urlencoded"));
			return result.Ok;
        }

        /// <summary>
        /// 将用户加入指定群，用户将可以收到该群的消息，同一用户最多可加入 500 个群，每个群最大至 3000 人，App 内的群组数量无限制。
        /// </summary>
        /// <param name="userIds">成员列表</param>
        /// <param name="groupId">群编号</param>
        /// <param name="groupName">群名称</param>
        /// <returns></returns>
        public bool Join(List<string> userIds, string groupId, string groupName)
		{
			return Join(userIds.ToArray(), groupId, groupName);
		}

		/// <summary>
		/// 将用户加入指定群，用户将可以收到该群的消息，同一用户最多可加入 500 个群，每个群最大至 3000 人，App 内的群组数量无限制。
		/// </summary>
		/// <param name="userId">成员列表</param>
		/// <param name="groupId">群编号</param>
		/// <param name="groupName">群名称</param>
		/// <returns></returns>
		public bool Join(string[] userId, string groupId, string groupName)
		{
			if (null == userId)
			{
				return false;
			}
			// Like Create, and unlike Quit and Dismiss, Join needs a group name as well as a group
			// id.
			if (string.IsNullOrEmpty(groupId) || string.IsNullOrEmpty(groupName))
			{
				return false;
			}

			NameValueCollection parameters = new NameValueCollection();
			foreach (var item in userId)
			{
				parameters.Add("userId", item);
			}
			parameters.Add("groupId", groupId);
			parameters.Add("groupName", groupName);

			RongCloudCodeSuccessReslut result = JsonHelper.JsonStringToObject<RongCloudCodeSuccessReslut>(HttpClient.ExecutePost(_mAppKey, _mAppSecret, RongCloud.RongCloudUri +  "/group/join.json", UrlHelper.Parameters(parameters), "application/x-www-form-urlencoded"));
			return result.Ok;
		}

		/// <summary>
		/// 将用户从群中移除，不再接收该群组的消息。
		/// </summary>
		/// <param name="userIds"></param>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public bool Quit(List<string> userIds,string groupId)
        {
			return Quit(userIds.ToArray(), groupId);
        }

		/// <summary>
		/// 将用户从群中移除，不再接收该群组的消息。
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public bool Quit(string[] userId, string groupId)
		{
			if (null == userId)
			{
				return false;
			}
			// Quit sends no group name, so only the group id is checked.
			if (string.IsNullOrEmpty(groupId))
			{
				return false;
			}

			NameValueCollection parameters = new NameValueCollection();
			foreach (var item in userId)
			{
				parameters.Add("userId", item);
			}
			parameters.Add("groupId", groupId);

			RongCloudCodeSuccessReslut result = JsonHelper.JsonStringToObject<RongCloudCodeSuccessReslut>(HttpClient.ExecutePost(_mAppKey, _mAppSecret, RongCloud.RongCloudUri + "/group/quit.json", UrlHelper.Parameters(parameters), "application/x-www-form-urlencoded"));
			return result.Ok;
		}

		/// <summary>
		/// 解散群，解散后，群将不再存在，而且无法再恢复。
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public bool Dismiss(string userId, string groupId)
        {
			// Dismiss takes a single user rather than a list; an empty user id or group id returns
			// false with no request.
			if (string.IsNullOrEmpty(userId))
			{
				return false;
			}
			if (string.IsNullOrEmpty(groupId))
			{
				return false;
			}
			NameValueCollection parameters = new NameValueCollection
			{
					{ "userId", userId },
					{ "groupId", groupId }
			};

			RongCloudCodeSuccessReslut result = JsonHelper.JsonStringToObject<RongCloudCodeSuccessReslut>(HttpClient.ExecutePost(_mAppKey, _mAppSecret, RongCloud.RongCloudUri + "/group/dismiss.json", UrlHelper.Parameters(parameters), "application/x-www-form-urlencoded"));
			return result.Ok;
		}
	}
}
