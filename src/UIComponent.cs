/*
 * Holds a name, a position and an ID; setting the name checks it and then regenerates the UID from
 * the name and this instance.
 */
using UnityEngine;
using System;

public class UIComponent : MonoBehaviour {

	//	MEMBERS
	private string m_name;
	private string m_uid;
	private Vector3 m_position;

	//	CONSTRUCTORS
	public UIComponent( string name)	{

		this.Name = name;

	}

	//	ACCESSORS

	public Vector3 Position {
		get {
			return m_position;		
		}
		set {
			m_position = value;
		}
	}

	public string Name {
		get {
			return m_name;
		}
		private set {
			// Only the empty string is rejected; a null name passes this check.
			if ( value == string.Empty )
			{ 
				throw new System.InvalidOperationException("Can't set Component name to empty string");
			}else{ 
				m_name = value;
				// UID is reassigned here each time Name is set.
				UID = Shared.Utils.UIDCreator.GetUID( value, this );
			}
		}
	}

	public string UID {
		get{
			return m_uid;
		}
		private set {
			m_uid = value;
		}
	}
}
