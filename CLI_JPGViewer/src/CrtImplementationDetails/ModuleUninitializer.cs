/*
 * Runs registered cleanup callbacks when the application domain unloads or the process exits. A
 * single static instance subscribes its unload method to both events when it is created.
 * AddHandler pushes each callback onto the underlying stack, and the unload method later invokes
 * the stacked callbacks with the event's sender and arguments. Both methods take the same static
 * lock, so registering and running callbacks do not overlap.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace CrtImplementationDetails
{
	internal class ModuleUninitializer : Stack
	{
		private static object @lock = new object();

		internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler unloadHandler = new EventHandler(this.SingletonDomainUnload);
			// One delegate serves both events, so the same stack is run whichever of them fires.
			AppDomain.CurrentDomain.DomainUnload += unloadHandler;
			AppDomain.CurrentDomain.ProcessExit += unloadHandler;
		}

		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // The lockTaken flag is set only once the lock is held, so the finally
                    // releases only a lock actually taken.
                    Monitor.Enter(@lock, ref lockTaken);
                    // Prepares the handler ahead of time so it can run inside the constrained
                    // region during unload.
                    RuntimeHelpers.PrepareDelegate(handler);
                    base.Push(handler);
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(@lock);
                }
            }
            finally
            {
            }
		}

		[SecurityCritical, PrePrepareMethod]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
					IEnumerator enumerator = base.GetEnumerator();
					try
					{
						// A Stack enumerates from its top, so callbacks run newest first, the
						// reverse of their registration order.
						while (enumerator.MoveNext())
						{
							((EventHandler)enumerator.Current)(source, arguments);
						}
					}
					finally
					{
						IDisposable disposable = enumerator as IDisposable;
						if (disposable != null)
                        {
                            disposable.Dispose();
                        }
					}
				}
				finally
				{
					if (lockTaken)
						Monitor.Exit(ModuleUninitializer.@lock);
				}
			}
			finally
			{
			}
		}
	}
}
