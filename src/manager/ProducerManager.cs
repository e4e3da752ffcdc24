/*
 * Exposes one shared Producer manager, created on first access through a nested holder, and
 * reports Producer as the model type.
 */
using System;
using JalvaTor.Framework.manager;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.manager
{
	public class ProducerManager : OrmModelManager<Producer>, IProducerManager
	{
		public static ProducerManager Instance
		{
			get { return Nested.ProducerManager; }
		}

		private class Nested
		{
			/// <summary>
			/// An empty static constructor stops C# from initializing the field early, so the
			/// instance is created when Instance is first read.
			/// </summary>
			static Nested()
			{
			}

			internal static readonly ProducerManager ProducerManager = new ProducerManager();
		}

		public override Type getModelClass()
		{
			return typeof(Producer);
		}
	}

}
