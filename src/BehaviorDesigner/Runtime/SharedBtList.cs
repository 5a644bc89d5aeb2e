/*
 * Wraps a list of ExternalBehavior objects as a shared variable. The typed Value property, the
 * untyped GetValue and SetValue pair, and the implicit conversion all read or write the one
 * serialized mValue field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
	public class SharedBtList : SharedVariable
	{
        [SerializeField]
        private List<ExternalBehavior> mValue;
        public List<ExternalBehavior> Value { get { return mValue; } set { mValue = value; } }
        public override object GetValue() { return mValue; }
        /// <summary>
        /// The cast throws InvalidCastException for any other type; null passes through and is
        /// stored.
        /// </summary>
        public override void SetValue(object value) { mValue = (List<ExternalBehavior>)value; }
        /// <summary>
        /// Reports only the count, so a list of three entries prints "3 ExternalBehavior".
        /// </summary>
        public override string ToString() { return (mValue == null ? "null" : mValue.Count + " ExternalBehavior"); }

        public static implicit operator SharedBtList(List<ExternalBehavior> value) { var sharedVariable = new SharedBtList(); sharedVariable.SetValue(value); return sharedVariable; }
    }
}
