/*
 * Animates a float reached through a dotted member path on any object by reflection, timed with
 * real time. RescanProps resolves each segment to a field or property and caches the MemberInfo
 * and the value read at each level; GetValue re-reads that chain from the root, and SetValue
 * writes the new float at the leaf and stores each level back into its parent. Update refreshes
 * the chain, eases from valueStart by deltaEnd and writes the result, so Start must run first to
 * set the start time and delta.
 */
using UnityEngine;
using System;
using System.Reflection;
using Violett.Core;

public class NPPropertyKeyFrame : IAnimateKeyFrame
{
	protected int keyframeId;
	protected object source;
	protected float duration;
	protected float elapsed;
	protected float valueStart;
	protected float valueEnd;
	protected float deltaEnd;
	protected float startTime;
	protected string property;
	protected MemberInfo[] members;
	protected object[] values;
	protected EaseFloat easeDelegate;
	protected PropertyKeyFrameFlags flags;
	

	public NPPropertyKeyFrame (object src, string prop, float start, float end, float dur, PropertyKeyFrameFlags flags, Ease easeFunc) : this(-1, src, prop, start, end, dur, flags, easeFunc) { }

	public NPPropertyKeyFrame (int id, object src, string prop, float start, float end, float dur, PropertyKeyFrameFlags flags, Ease easeFunc) 
	{
		values = null;

		keyframeId = id;
		source = src;
		duration = dur;
		property = prop;
		this.valueStart = start;
		valueEnd = end;
		this.flags = flags;
		easeDelegate = Animate.FloatDelegates[(int)easeFunc];

		// Without the RescanOnStart flag the path is resolved now; with it, resolution waits until
		// Start, where values is still null.
		if (!RescanOnStart)
			RescanProps ();
	}

	public bool RescanOnStart { get { return ((flags & PropertyKeyFrameFlags.RescanOnStart) == PropertyKeyFrameFlags.RescanOnStart); } }
	public bool ValueStartFromProperty { get { return ((flags & PropertyKeyFrameFlags.ValueStartFromProperty) == PropertyKeyFrameFlags.ValueStartFromProperty); } }

	void RescanProps()
	{
		string[] props = property.Split ('.');
		object lastSource = source;

		members = new MemberInfo[props.Length];
		values = new object[props.Length];

		for (int count = 0; count < props.Length; count++) {
			// The first member with the segment's name is taken; a name matching nothing makes the
			// index throw, and a null value at an earlier level makes GetType throw.
			members[count] = lastSource.GetType ().GetMember (props[count])[0];
			if (members[count].MemberType == MemberTypes.Field) {
				values[count] = (members[count] as FieldInfo).GetValue (lastSource);
			}
			else if (members[count].MemberType == MemberTypes.Property) {
				values[count] = (members[count] as PropertyInfo).GetValue (lastSource, null);
			}
			lastSource = values[count];
		}
	}

	float GetValue()
	{
		object lastSource = source;
		for (int count = 0; count < members.Length; count++) {
			if (members[count].MemberType == MemberTypes.Field) {
				values[count] = (members[count] as FieldInfo).GetValue(lastSource);
					}
			else if (members[count].MemberType == MemberTypes.Property) {
				values[count] = (members[count] as PropertyInfo).GetValue (lastSource, null);
			}
			lastSource = values[count];
		}
		// The leaf value must be a boxed float; unboxing any other type, even a double or int,
		// throws.
		return (float)values[values.Length - 1];
	}

	void SetValue(float val)
	{
		values[members.Length - 1] = val;

		// Writing back from leaf to root matters when an intermediate level is a struct: the boxed
		// copy in values is changed, then assigned into its parent, so the change reaches the
		// source object.
		for (int count = members.Length - 1; count >= 0; count--) {
			object src = (count > 0) ? values[count - 1] : source;
			if (members[count].MemberType == MemberTypes.Field) {
				(members[count] as FieldInfo).SetValue (src, values[count]);
			}
			else if (members[count].MemberType == MemberTypes.Property) {
				(members[count] as PropertyInfo).SetValue (src, values[count], null);
			}
		}
	
	}

	public void Start ()
	{
		if (values == null)
			RescanProps ();
		elapsed = 0f;
		if (ValueStartFromProperty)
			valueStart = GetValue ();
		// Example: start 0 and end 10 give deltaEnd 10.
		deltaEnd = valueEnd - valueStart;
		startTime = Time.realtimeSinceStartup;
	}

	public void Stop () {}

	public bool Update ()
	{
		elapsed = Time.realtimeSinceStartup - startTime;
		GetValue ();
		if (elapsed > duration)
		{
			SetValue(valueEnd);
			return false; // done...
		}

		float val = easeDelegate(elapsed, valueStart, deltaEnd, duration);
		SetValue (val);

		return true;
	}

	public int GetId()
	{
		return keyframeId;
	}
}
