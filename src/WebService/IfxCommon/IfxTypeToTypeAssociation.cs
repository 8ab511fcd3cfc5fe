/*
 * Keeps a typed map from Informix IfxType values to .NET Type objects, storing entries in the
 * hashtable that DictionaryBase supplies and casting values back to Type on read.
 */
using System;
using System.Collections;
using IBM.Data.Informix;

namespace IBM.Data.Tools.WebService.IfxCommon
{
	public class IfxTypeToTypeAssociation: DictionaryBase
	{
		public IfxTypeToTypeAssociation()
		{
		}

		public virtual Type this[IfxType key]
		{
			get
			{
				// A missing key returns null rather than throwing, because the underlying
				// Hashtable lookup yields null.
				return ((Type) (Dictionary[key]));
			}
			set
			{
				Dictionary[key] = value;
			}
		}

		public virtual void Add(IfxType key, Type value)
		{
			// Unlike the indexer setter, which overwrites, this throws on a duplicate key.
			Dictionary.Add(key, value);
		}	

		public virtual bool Contains(IfxType key)
		{
			return Dictionary.Contains(key);
		}

		public virtual bool ContainsKey(IfxType key)
		{
			return Dictionary.Contains(key);
		}	

		public virtual bool ContainsValue(Type value)
		{
			foreach (Type item in Dictionary.Values)
			{
				if (item == value)
				{
					return true;
				}
			}		
			return false;
		}

		public virtual void Remove(IfxType key)
		{
			Dictionary.Remove(key);
		}

		public virtual ICollection Keys
		{
			get
			{
				return Dictionary.Keys;
			}
		}

		public virtual ICollection Values
		{
			get
			{
				return Dictionary.Values;
			}
		}
    }
}
