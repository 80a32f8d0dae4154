using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Violett.Tests
{
	/// <summary>Starts every test as a new run of the player: a fresh engine, fresh game statics, empty save folder.</summary>
	public abstract class GameTest : IDisposable
	{
		/// <summary>One save folder for the run: game classes keep its path in static readonly fields.</summary>
		protected static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "violett-tests-" + Environment.ProcessId);

		protected GameTest()
		{
			// The engine is reset before the save folder is recreated, so nothing left from the
			// last test writes into the new folder.
			EngineHost.Reset();
			if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
			// This must be set before ResetStatics. Rerun static constructors copy the path into
			// static readonly fields.
			EngineHost.PersistentDataPath = SaveFolder;
			Directory.CreateDirectory(SaveFolder);
			ResetStatics(typeof(AdventureScene).Assembly);
			EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		}

		public virtual void Dispose()
		{
			EngineHost.Reset();
		}

		/// <summary>Starts the player anew on the same save folder, as a second run of the program.</summary>
		protected static void Restart()
		{
			// Unlike the constructor, this keeps the save folder's files, so whatever the first
			// run saved is read back.
			EngineHost.Reset();
			ResetStatics(typeof(AdventureScene).Assembly);
		}

		/// <summary>Game code keeps singletons and flags in static fields; a new player process starts them anew.</summary>
		static void ResetStatics(Assembly game)
		{
			// Open generic types are skipped: their static fields cannot be read or written
			// through reflection.
			Type[] types = game.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
			// Constants cannot be set, and static readonly fields throw on SetValue once their
			// type is initialized. Both are left for the rerun static constructor to assign.
			foreach (Type t in types)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			// Every field is cleared before any initializer reruns, so no initializer sees a value
			// left by the previous test.
			foreach (Type t in types)
				if (t.TypeInitializer != null) RunTypeInitializer(t);
		}

		/// <summary>Runs a static constructor again (reflection's Invoke does not rerun one that has run).</summary>
		static void RunTypeInitializer(Type t)
		{
			// The method is owned by t and skips visibility checks, which lets it call the private
			// static constructor.
			DynamicMethod method = new DynamicMethod("cctor", null, Type.EmptyTypes, t, true);
			ILGenerator il = method.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			method.Invoke(null, null);
		}

		/// <summary>Asserts that game code threw nothing inside the engine's calls.</summary>
		protected static void AssertNoExceptions()
		{
			Assert.True(EngineHost.Exceptions.Count == 0, string.Join("\n", EngineHost.Exceptions.Select(e => e.ToString())));
		}
	}
}
