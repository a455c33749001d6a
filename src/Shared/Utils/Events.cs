using UnityEngine;
using System;
using System.Collections.Generic;

namespace Shared.Utils
{
    /// <summary>
    /// Type-keyed event bus: listeners register per exact event type and are invoked only when
    /// Raise gets an event whose runtime type matches exactly, so subclasses do not reach base-type
    /// listeners.
    /// </summary>
    public class Events : MonoBehaviour
    {
        #region Singleton

        private static Events instanceInternal = null;

        public static Events Instance
        {
            get
            {
                // Constructed with new rather than added to a GameObject, so this shared instance
                // has no scene object of its own and compares equal to null; only a missing
                // reference makes a new one.
                if (ReferenceEquals(instanceInternal, null))
                {
                    instanceInternal = new Events();
                }
                return instanceInternal;
            }
        }

        #endregion

        // EventDelegate is a delegate for function with the signature 
        //						void Function( Event e );
        private delegate void EventDelegate(GameEvent e);

        // Generalized EventDelegate. Templated for type safety.
        // T is the event type, ie. for handling GameEventDie, T would be GameEventDie.
        public delegate void EventDelegate<T>(T e) where T : GameEvent; 

        // Our collection of listeners. We use a Dictionary instead of a List
        // for quick lookups.
        private Dictionary<System.Type, EventDelegate> delegates =
                                         new Dictionary<System.Type, EventDelegate>();

        // The delegateLookup , quickly get a delegate from the registered
        // function.
        private Dictionary<Delegate, EventDelegate> delegateLookup =
                                         new Dictionary<Delegate, EventDelegate>();

        public void AddListener<T>(EventDelegate<T> del) where T : GameEvent
        {
            // A delegate already registered is ignored, so adding the same handler twice never
            // makes it fire twice.
            if (delegateLookup.ContainsKey(del))
            {
                // Already exists....possibly a warning
                return;
            }

            // Create the capture delegate. Generic event type is cast to GameEvent -
            // moving from compile time checking to runtime checking.
            EventDelegate internalDelegate = (GameEvent e) => { del((T)e); };
            // The wrapper is stored under the original delegate so RemoveListener can find the
            // exact instance that was combined in.
            delegateLookup[del] = internalDelegate;	// Add to the lookup for later unregistering

            // And finally, if no delegate is stored yet then no one has registered for this event type
            // So our hash needs a new entry. Otherwise we just add to the delegate.
            EventDelegate dels;
            if (delegates.TryGetValue(typeof(T), out dels))
            {
                // Delegates are immutable; the combined result must be written back or the new
                // listener is lost.
                delegates[typeof(T)] = dels += internalDelegate;
            }
            else
            {
                delegates[typeof(T)] = internalDelegate;
            }
        }


        public void RemoveListener<T>(EventDelegate<T> del) where T : GameEvent
        {
            // Try to get the capture delegate registered for del.
            EventDelegate action;
            if (delegateLookup.TryGetValue(del, out action))
            {
                // We found the capture delegate. Now get the combined delegate
                // registered for this event type.
                EventDelegate invoke;
                if (delegates.TryGetValue(typeof(T), out invoke))
                {
                    invoke -= action;
                    // Removing the last wrapper yields null, and the entry is dropped so Raise
                    // finds nothing to invoke.
                    if (invoke == null)
                    {
                        // If nothing is registered to this event type then clear
                        // that entry in our dictionary.

                        delegates.Remove(typeof(T));
                    }
                    else
                    {
                        delegates[typeof(T)] = invoke;
                    }
                }

                // Remove event from lookup.
                delegateLookup.Remove(del);
            }
        }

        /// <summary>
        /// Events with no listeners for their exact type are silently ignored.
        /// </summary>
        public void Raise(GameEvent e)
        {
            EventDelegate action;

            // Invoke the delegate for this event type
            if (delegates.TryGetValue(e.GetType(), out action))
            {
                action(e);	// raise the event
            }
        }

        public void Raise(GameEvent e, GameObject propogateFromObject)
        {
            EventDelegate action;

            // Invoke the delegate for this event type
            if (delegates.TryGetValue(e.GetType(), out action))
            {
                action(e);	// raise the event
            }

            // Propagation goes up exactly one level, to the direct parent's Events component, and
            // that call does not propagate further.
            if (propogateFromObject)
            {
                Transform parent = propogateFromObject.transform.parent;
				if (parent != null)
				{
					Events parentGameEventSystem = parent.gameObject.GetComponent<Events> ();

					if (parentGameEventSystem != null) {
						parentGameEventSystem.Raise(e);
					}
				}
            }
        }

        /// <summary>
        /// Only listeners on other Events components are invoked; this instance's own listeners are
        /// not called here. Objects without a collider inside the sphere are never reached.
        /// </summary>
        public void Raise(GameEvent e, GameObject propogateFromObject, float propogationRadius)
        {
            // Find any Game Event Systems from objects which touch this function's sphere.
            Collider[] contentInSpherePropogationRadius = Physics.OverlapSphere(propogateFromObject.transform.position, propogationRadius);
            foreach (Collider c in contentInSpherePropogationRadius)
            {
                Events propogateToGameEventSystem = c.gameObject.GetComponent<Events>();
                if (propogateToGameEventSystem != null && propogateToGameEventSystem != this )
                {
                    propogateToGameEventSystem.Raise(e);
                }
            }
        }
    }
}
