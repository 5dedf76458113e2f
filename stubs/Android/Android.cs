// Stand-in for the few Android APIs that the Droid head calls; no Android runs here.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        // What Android does when the launcher starts the activity.
        internal void Create() => OnCreate(null);
    }
}

namespace Android.OS
{
    public sealed class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // The Droid head has no Android resources whose ids would need updating.
        public static void UpdateIdValues()
        {
        }
    }
}
