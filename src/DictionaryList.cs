/*
 * Dictionary plus a list of its keys in insertion order, giving lookup by key or by position.
 * Adding an existing key replaces its value in place; Remove and Clear keep both in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DictionaryList<T,S>
{
	public Dictionary<T,S> dictionary;
	public List<T> keyList;
	
	public DictionaryList(){
		dictionary=new Dictionary<T,S>();
		keyList=new List<T>();
	}
	
	public void Add(T key,S value){
		if(keyList.Contains(key)){
			dictionary[key]=value;
		}else{
			keyList.Add(key);
			dictionary.Add(key,value);
		}
	}
	
	public void Remove(T key){
		keyList.Remove(key);
		dictionary.Remove(key);
	}
	
	public S getValue(T key){
		return dictionary[key];
	}
	
	public S getValueByIndex(int index){
		return dictionary[keyList[index]];
	}
	
	public bool ContainsKey(T key){
		return dictionary.ContainsKey(key);
	}
	
	public int Length(){
		return keyList.Count;
	}
	
	/// <summary>
	/// First position whose value Equals the argument, else -1; a null stored value throws.
	/// </summary>
	public int getValueIndex(S value){
		for(int i=0;i<keyList.Count;i++){
			if(dictionary[keyList[i]].Equals(value)){
				return i;
			}
		}
		return -1;
	}
	
	public void Clear(){
		keyList.Clear();
		dictionary.Clear();
	}
}
