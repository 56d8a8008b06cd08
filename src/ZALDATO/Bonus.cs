/*
 * Stores one string key and one string value in public fields of a class marked [Serializable], so
 * Unity's serializer can include a Bonus held as a field of a serialized object. Every SetKeyN
 * method writes the same key field and every GetKeyN reads it. Likewise all SetValueN and
 * GetValueN methods share the value field, so the number in a name selects no different storage.
 */
using UnityEngine;
using System;

namespace ZALDATO
{
	[Serializable]
	public class Bonus 
	{
		/// <summary>
		/// Leaves key and value null; they stay null until a setter runs or a serializer fills the
		/// public fields.
		/// </summary>
		public Bonus ()
		{

		}

		/// <summary>
		/// Target of every key accessor; being public, it can also be assigned directly, and the
		/// getters then return that assignment.
		/// </summary>
		public string key;
		/// <summary>
		/// Target of every value accessor and independent of key: writing one never changes the
		/// other.
		/// </summary>
		public string value;
		/// <summary>
		/// No check is made, so null or an empty string is stored as given and read back unchanged.
		/// </summary>
		public void SetKey3(string newKey){
			this.key = newKey;
		}
		/// <summary>
		/// Last write wins across the key setters: SetKey3("a") then SetKey1("b") leaves key as
		/// "b", so GetKey9 then returns "b".
		/// </summary>
		public void SetKey1(string newKey){
			this.key = newKey;
		}
		public void SetKey7(string newKey){
			this.key = newKey;
		}
		public void SetKey8(string newKey){
			this.key = newKey;
		}
		public void SetKey16(string newKey){
			this.key = newKey;
		}
		public void SetKey10(string newKey){
			this.key = newKey;
		}
		/// <summary>
		/// Returns what the latest key setter or direct assignment stored, or null if nothing has
		/// assigned key since construction.
		/// </summary>
		public string GetKey9(){
			return this.key;
		}
		public void SetKey19(string newKey){
			this.key = newKey;
		}
		public string GetKey14(){
			return this.key;
		}
		/// <summary>
		/// Overwrites value whichever numbered setter wrote it before; key is left as it was.
		/// </summary>
		public void SetValue14(string newValue){
			this.value = newValue;
		}
		/// <summary>
		/// Reads the same field as every other value getter, so GetValue8 and GetValue1 return the
		/// same string.
		/// </summary>
		public string GetValue8(){
			return this.value;
		}
		public void SetKey18(string newKey){
			this.key = newKey;
		}
		public void SetValue5(string newValue){
			this.value = newValue;
		}
		public void SetKey2(string newKey){
			this.key = newKey;
		}
		public void SetKey5(string newKey){
			this.key = newKey;
		}
		public string GetKey3(){
			return this.key;
		}
		public string GetKey1(){
			return this.key;
		}
		public void SetKey20(string newKey){
			this.key = newKey;
		}
		public string GetKey18(){
			return this.key;
		}
		public void SetKey14(string newKey){
			this.key = newKey;
		}
		public string GetKey4(){
			return this.key;
		}
		public string GetKey21(){
			return this.key;
		}
		public string GetKey17(){
			return this.key;
		}
		public void SetKey24(string newKey){
			this.key = newKey;
		}
		public string GetKey20(){
			return this.key;
		}
		public void SetKey23(string newKey){
			this.key = newKey;
		}
		public void SetKey25(string newKey){
			this.key = newKey;
		}
		public void SetKey22(string newKey){
			this.key = newKey;
		}
		public void SetKey27(string newKey){
			this.key = newKey;
		}
		public void SetKey26(string newKey){
			this.key = newKey;
		}
		/// <summary>
		/// Setters return nothing, so a caller cannot tell from the result which key setter ran
		/// last or what key held before.
		/// </summary>
		public void SetKey21(string newKey){
			this.key = newKey;
		}
		public void SetKey11(string newKey){
			this.key = newKey;
		}
		public void SetKey17(string newKey){
			this.key = newKey;
		}
		public string GetKey8(){
			return this.key;
		}
		public string GetKey6(){
			return this.key;
		}
		public string GetKey5(){
			return this.key;
		}
		public string GetKey19(){
			return this.key;
		}
		public void SetKey6(string newKey){
			this.key = newKey;
		}
		public string GetKey13(){
			return this.key;
		}
		public string GetKey10(){
			return this.key;
		}
		public void SetKey9(string newKey){
			this.key = newKey;
		}
		public string GetKey16(){
			return this.key;
		}
		public string GetKey12(){
			return this.key;
		}
		public string GetKey7(){
			return this.key;
		}
		public string GetKey11(){
			return this.key;
		}
		public void SetKey12(string newKey){
			this.key = newKey;
		}
		/// <summary>
		/// Example: SetValue7("10") followed by SetValue19("20") leaves value as "20" for any
		/// GetValueN call.
		/// </summary>
		public void SetValue7(string newValue){
			this.value = newValue;
		}
		public string GetValue5(){
			return this.value;
		}
		public void SetValue19(string newValue){
			this.value = newValue;
		}
		public void SetValue15(string newValue){
			this.value = newValue;
		}
		public void SetValue12(string newValue){
			this.value = newValue;
		}
		public void SetValue8(string newValue){
			this.value = newValue;
		}
		public void SetValue10(string newValue){
			this.value = newValue;
		}
		public void SetValue16(string newValue){
			this.value = newValue;
		}
		public string GetValue7(){
			return this.value;
		}
		public string GetValue3(){
			return this.value;
		}
		public string GetValue1(){
			return this.value;
		}
		public void SetValue9(string newValue){
			this.value = newValue;
		}
		public void SetValue13(string newValue){
			this.value = newValue;
		}
		public string GetValue16(){
			return this.value;
		}
		public void SetValue17(string newValue){
			this.value = newValue;
		}
		public string GetValue12(){
			return this.value;
		}
		public void SetValue22(string newValue){
			this.value = newValue;
		}
		public void SetValue2(string newValue){
			this.value = newValue;
		}
		public string GetValue13(){
			return this.value;
		}
		public void SetValue4(string newValue){
			this.value = newValue;
		}
		public void SetValue20(string newValue){
			this.value = newValue;
		}
		public string GetValue14(){
			return this.value;
		}
		public string GetValue9(){
			return this.value;
		}
		public void SetValue6(string newValue){
			this.value = newValue;
		}
		public string GetValue18(){
			return this.value;
		}
		public string GetValue20(){
			return this.value;
		}
		/// <summary>
		/// Although placed among value accessors, this writes key, not value.
		/// </summary>
		public void SetKey13(string newKey){
			this.key = newKey;
		}
		public string GetValue19(){
			return this.value;
		}
		public string GetValue22(){
			return this.value;
		}
		public string GetValue21(){
			return this.value;
		}
		public string GetValue23(){
			return this.value;
		}
		public string GetKey2(){
			return this.key;
		}
		public void SetValue23(string newValue){
			this.value = newValue;
		}
		public string GetValue25(){
			return this.value;
		}
		public string GetValue24(){
			return this.value;
		}
		public void SetValue26(string newValue){
			this.value = newValue;
		}
		public string GetValue11(){
			return this.value;
		}
		public string GetValue6(){
			return this.value;
		}
		public void SetValue11(string newValue){
			this.value = newValue;
		}
		/// <summary>
		/// Same effect as any other SetKeyN, including when given null.
		/// </summary>
		public void SetKey4(string newKey){
			this.key = newKey;
		}
		public void SetKey15(string newKey){
			this.key = newKey;
		}
		public string GetKey15(){
			return this.key;
		}
		public void SetValue1(string newValue){
			this.value = newValue;
		}
		public void SetValue3(string newValue){
			this.value = newValue;
		}
		public void SetValue18(string newValue){
			this.value = newValue;
		}
		public void SetValue21(string newValue){
			this.value = newValue;
		}
		public void SetValue24(string newValue){
			this.value = newValue;
		}
		public void SetValue25(string newValue){
			this.value = newValue;
		}
		public string GetValue2(){
			return this.value;
		}
		public string GetValue4(){
			return this.value;
		}
		public string GetValue10(){
			return this.value;
		}
		public string GetValue15(){
			return this.value;
		}
		/// <summary>
		/// Like every getter here, it has no side effects, so calls can be repeated or reordered
		/// freely.
		/// </summary>
		public string GetValue17(){
			return this.value;
		}
	}
}
