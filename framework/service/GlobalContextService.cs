/*
 * Keeps process-wide values in static fields that are set at start-up and read from anywhere. Each
 * getter returns null until its setter has run, and each setter overwrites the value. The assembly
 * must be set before NHibernateSessionManager opens its first session, since the mappings are read
 * at that point.
 */
using System.Reflection;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;

namespace JalvaTor.Framework.service
{
    /// <summary>
    /// Process-wide state: the program's assembly, the resource manager, the current workplace and user.
    /// </summary>
    public static class GlobalContextService
    {
        private static string assemblyName;
        private static Assembly assembly;
        private static IGlobalResourceManager globalResourceManager;
        private static Arm currentArm;
        private static UserProfile currentUser;

        public static void SetAssemblyName(string name)
        {
            assemblyName = name;
        }

        /// <summary>
        /// The program's assembly; its models are mapped beside the framework's.
        /// </summary>
        public static void SetAssembly(Assembly programAssembly)
        {
            // Setting it after the session factory is built has no effect on the mapped models.
            assembly = programAssembly;
        }

        public static Assembly GetAssembly()
        {
            return assembly;
        }

        public static void SetGlobalResourseManager(IGlobalResourceManager manager)
        {
            globalResourceManager = manager;
        }

        public static IGlobalResourceManager GetGlobalResourseManager()
        {
            return globalResourceManager;
        }

        public static Arm GetCurrentArm()
        {
            return currentArm;
        }

        public static void SetCurrentArm(Arm arm)
        {
            currentArm = arm;
        }

        public static UserProfile GetCurrentUser()
        {
            return currentUser;
        }

        /// <summary>
        /// Passing null clears the current user.
        /// </summary>
        public static void SetCurrentUser(UserProfile user)
        {
            currentUser = user;
        }
    }
}
