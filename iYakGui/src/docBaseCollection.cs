/*
 * A typed list of docBase objects built on CollectionBase, with its own enumerator so foreach
 * yields docBase items. The enumerator caches the current element and checks the index against
 * Count on every call.
 */
using System;
using System.Collections;

namespace iYakGui
{
	[Serializable()]
	public class docBaseCollection : CollectionBase
	{

		public docBase this[int index] 
		{

			get  { return (docBase)this.List[index]; }

			set  { this.List[index] = value; }

		}

		public int Add(docBase value)  { return( this.List.Add( value ) ); }

		public bool Contains(docBase value)  { return( this.List.Contains( value ) ); }

		public int IndexOf(docBase value)  {  return( this.List.IndexOf( value ) ); }

		public void Remove(docBase value)  { this.List.Remove( value ); }

		/// <summary>
		/// Hides CollectionBase.GetEnumerator, so foreach over a docBaseCollection gets this typed
		/// enumerator.
		/// </summary>
		public docBaseCollectionEnumerator GetEnumerator() 
		{ 
			return new docBaseCollectionEnumerator(this);
		} 

		public void Insert(int index, docBase value) { this.List.Insert( index, value ); }

		public class docBaseCollectionEnumerator : IEnumerator
		{

			private int _index;

			private docBase _currentElement;

			private docBaseCollection _collection;

			internal docBaseCollectionEnumerator(docBaseCollection collection)
			{

				_index = -1;

				_collection = collection;

			}

			public docBase Current
			{
				get
				{
					// Throws both before the first MoveNext (index -1) and after the end, since
					// MoveNext parks the index at Count.
					if (_index == -1 || _index >= _collection.Count)
					{
						throw new IndexOutOfRangeException("Enumerator not started.");
					}
					else
					{
						return _currentElement;
					}
				}
			}

			public bool MoveNext()
			{
				if (_index < (_collection.Count - 1))
				{
					_index++;
					_currentElement = _collection[_index];
					return true;
				}
				else
				{
					// Parking at Count keeps later MoveNext calls returning false until Reset.
					_index = _collection.Count;
					return false;
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					if (_index == -1 || _index >= _collection.Count)
					{
						throw new IndexOutOfRangeException("Enumerator not started.");
					}
					else
					{
						return _currentElement;
					}
				}
			}
			public void Reset()
			{
				_index = -1;
				_currentElement = null;
			}

		}

	}
}
