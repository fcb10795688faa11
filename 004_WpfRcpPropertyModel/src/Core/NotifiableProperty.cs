/*
 * Re-raises state changes of a value that implements INotifyObjectStateChanged as this property's
 * own ObjectStateChanged, moving the subscription in the setter and dropping it on Dispose.
 */
using System;
using System.Diagnostics;
using WpfRcp.PropertyModel.Collections;

namespace WpfRcp.PropertyModel.Core
{
	/// <summary>
	/// Value変更通知機能付きプロパティ。
	/// プロパティ値がINotifyObjectStateChangedならば伝播する。
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Name = {MetaProperty.Name}, Value = {Value}, IsValid = {IsValid}, IsSynchronizing = {IsSynchronizing}")]
	public class NotifiableProperty : Property, INotifyObjectStateChanged
	{
		/// <summary>
		/// プロパティ情報を指定して初期化する。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		public NotifiableProperty(MetaProperty property) : base(property) { }

		/// <inheritdoc/>
		public override object Value {
			set {
				// Unsubscribing first means assigning the same instance again leaves exactly one
				// handler attached.
				if (Value is INotifyObjectStateChanged) {
					var property = (INotifyObjectStateChanged)Value;
					property.ObjectStateChanged -= OnInnerValueStateChanged;
				}
				base.Value = value;
				// Value is read back after the base set, so the subscription follows what the base
				// stored.
				if (Value is INotifyObjectStateChanged) {
					var property = (INotifyObjectStateChanged)Value;
					property.ObjectStateChanged += OnInnerValueStateChanged;
				}
			}
		}

		private void OnInnerValueStateChanged(object sender, EventArgs e)
		{
			if (ObjectStateChanged != null)
				ObjectStateChanged(this, EventArgs.Empty);
		}

		/// <inheritdoc/>
		public event EventHandler<EventArgs> ObjectStateChanged;

		/// <inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			try {
				if (Value is INotifyObjectStateChanged) {
					var oscPropertyValue = (INotifyObjectStateChanged)Value;
					oscPropertyValue.ObjectStateChanged -= OnInnerValueStateChanged;
				}
			} finally {
				// In finally, so base cleanup runs even if unsubscribing throws.
				base.Dispose(disposing);
			}
		}
	}
}
