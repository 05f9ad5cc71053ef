/*
 * Growable array list for reference types. It grows by a fixed step, returns null instead of
 * throwing on bad indexes, and shifts items left on removal; IndexOf and Remove(T) compare by
 * reference.
 */
using System;

public class ListOf<T> where T : class
{
	private T[] _array;
	private int _buffer;
	private int _total;
	private int _count;
	
	public ListOf(){ _buffer = 32; }
	public ListOf(int s){ _buffer = s; }

	/// <summary>
	/// Setting capacity to zero makes the next Add allocate a fresh array.
	/// </summary>
	public void Clear(){ _count = 0; _total = 0; }
	public int Count{ get{ return _count; } }

	public T this[int i]{
		get{
			if(i < 0 || i >= _count) return null;
			return _array[i];
		}
		set{
			if(i < 0 || i >= _count) return;
			_array[i] = value;
		}
	}

	public void Add(T pItem){
		if(_count >= _total){
			// Grows by _buffer rather than doubling: with the default 32, the 33rd Add allocates
			// 64 slots.
			T[] t = new T[_total + _buffer];
			for(int i = 0; i < _total;i++)
				t[i] = _array[i];
			_total += _buffer;
			_array = t;
		}
		_array[_count] = pItem;
		_count++;
	}

	public void AddAll(ListOf<T> pItems){
		if(pItems == null) return;
		for(int i = 0;i<pItems.Count;i++) Add(pItems[i]);
	}

	public int IndexOf(T e){
		T[] array = _array;
		for(int i=0;i <_count;i++){
			if(array[i] == e) return i;
		}
		return -1;
	}

	public T Remove(T pItem){ return Remove(IndexOf(pItem)); }
	public T Remove(int pIndex){
		if(pIndex < 0 || pIndex >= _count) return null;
		
		_count--;
		
		T t = _array[pIndex];
		
		if(_count > 0){
			for(int i = pIndex; i < _count; i++)
				_array[i] = _array[i + 1];
		}
		
		return t;
	}

	public T[] ToArray(){
		T[] t = new T[_count];
		if(_count > 0) Array.Copy(_array, t, _count);
		return t;
	}
	
}
