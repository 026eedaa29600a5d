using System;
using System.Collections;
using SBPackage = SBUtility.SBZIPFileTransferWithNaming;

namespace MelvoTor
{
	/// <summary>
	/// Typed list of SBPackage items kept in insertion order, which is the order entries are
	/// written to an archive. Duplicate items are accepted.
	/// </summary>
	public sealed class SBPackageCollection : CollectionBase
	{
        public SBPackageCollection() 
		{
		}

        public int Add(SBPackage value) 
		{
            return List.Add(value);
        }

        public void Insert(Int32 index, SBPackage value) 
		{
            List.Insert(index, value);
        }

        public void Remove(SBPackage value) 
		{
            // SBPackage does not override Equals, so this removes only the first element that is
            // the same instance.
            List.Remove(value);
        }

        public Boolean Contains(SBPackage value) 
		{
            return List.Contains(value);
        }

        public Int32 IndexOf(SBPackage value) 
		{
            return List.IndexOf(value);
        }

        public void CopyTo(SBPackage[] array, Int32 index) 
		{
            List.CopyTo(array, index);
        }

        [System.Runtime.CompilerServices.IndexerName("Item")]
        public SBPackage this[Int32 index] 
		{
            get 
			{
                return ((SBPackage)List[index]); 
            }
            set 
			{
                List[index] = value; 
            }
        }
    
	}
}
