// Unity engine stand-in: Social, the platform sign-in and achievements service; the stand-in never signs in.
using System;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
	public static class Social
	{
		static readonly LocalUser user = new LocalUser();

		public static LocalUser localUser { get { return user; } }

		public static void ShowAchievementsUI() { }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public sealed class LocalUser
	{
		internal LocalUser() { }

		public bool authenticated { get { return false; } }

		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
	}
}
