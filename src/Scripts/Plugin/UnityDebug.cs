/*
 * Wraps UnityEngine.Debug drawing, logging and break calls in a static Debug class, so code that
 * uses this namespace calls it instead. Each method lists several Conditional symbols, and a call
 * site is kept when any one of them is defined. Otherwise the call is dropped, and so is the
 * evaluation of its arguments. Editor and development builds keep every call. DEBUG_LEVEL_LOG
 * keeps everything, DEBUG_LEVEL_WARN keeps warnings, errors and breaks, and DEBUG_LEVEL_ERROR
 * keeps only errors and breaks.
 */
using UnityEngine;
using System.Diagnostics;

namespace UnityMock
{
    /// <summary>
    /// Unity用のDebugクラス。
    /// Editor,DevelopmentBuild時のみ実行する。
    /// </summary>
    public static class Debug
    {

        [Conditional("DEBUG_LEVEL_LOG"),Conditional("DEVELOPMENT_BUILD"),Conditional("UNITY_EDITOR")]
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
            UnityEngine.Debug.DrawLine(start, end, color, duration);
        }
        [Conditional("DEVELOPMENT_BUILD"),Conditional("UNITY_EDITOR"),Conditional("DEBUG_LEVEL_LOG")]
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
            UnityEngine.Debug.DrawLine(start, end, color);
        }
        [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"),Conditional("DEBUG_LEVEL_LOG")]
        public static void DrawLine(Vector3 start, Vector3 end)
        {
            UnityEngine.Debug.DrawLine(start, end);
        }
        [Conditional("UNITY_EDITOR"),Conditional("DEBUG_LEVEL_LOG"),Conditional("DEVELOPMENT_BUILD")]
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
            UnityEngine.Debug.DrawRay(start, dir, color);
        }
        [Conditional("DEVELOPMENT_BUILD"),Conditional("UNITY_EDITOR"),Conditional("DEBUG_LEVEL_LOG")]
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
            UnityEngine.Debug.DrawRay(start, dir);
        }
        [Conditional("UNITY_EDITOR"),Conditional("DEVELOPMENT_BUILD"),Conditional("DEBUG_LEVEL_LOG")]
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
            UnityEngine.Debug.DrawRay(start, dir, color, duration);
        }

        /// <summary>
        /// Returns false in every build. Properties cannot be Conditional, so code that branches on
        /// it is still compiled but never takes that branch.
        /// </summary>
        public static bool isDebugBuild
        {
            get
            {
                return false;
            }
        }
        [Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_WARN"), Conditional("DEBUG_LEVEL_ERROR"), Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR")]
        public static void Break()
        {
            UnityEngine.Debug.Break();
        }
        [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR"), Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_WARN"), Conditional("DEBUG_LEVEL_ERROR")]
        public static void DebugBreak()
        {
            UnityEngine.Debug.DebugBreak();
        }
        [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR"), Conditional("DEBUG_LEVEL_LOG")]
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }
        /// <summary>
        /// Object resolves to UnityEngine.Object here, since only UnityEngine and
        /// System.Diagnostics are imported.
        /// </summary>
        [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR"), Conditional("DEBUG_LEVEL_LOG")]
        public static void Log(object message,Object context)
        {
            UnityEngine.Debug.Log(message,context);
        }

        [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR"), Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_WARN"), Conditional("DEBUG_LEVEL_ERROR")]
        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
        [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR"), Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_WARN"), Conditional("DEBUG_LEVEL_ERROR")]
        public static void LogError(object message, Object context)
        {
            UnityEngine.Debug.LogError(message,context);
        }

        [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR"), Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_WARN")]
        public static void LogWarning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }
        [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR"), Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_WARN")]
        public static void LogWarning(object message, Object context)
        {
            UnityEngine.Debug.LogWarning(message,context);
        }

    }
}
