using System;
using System.ComponentModel;

namespace ZalriDor.ScreenplayViewer.ActorView
{
	/// <summary>
	/// One row of the preset dialog's grid: the preset it shows and the name it lists it under.
	/// The grid binds its two text columns by the names StringTable gives 823 and 57815, so the rows show
	/// those two columns (the preset's name and its description) under these names only.
	/// </summary>
	[TypeDescriptionProvider(typeof(PresetItemHolder.ColumnProvider))]
	public sealed class PresetItemHolder
	{
		private PresetItem item;

		public PresetItemHolder(PresetItem item)
		{
			this.item = item;
		}

		public PresetItem Item
		{
			get
			{
				return this.item;
			}
		}

		public string Name
		{
			get
			{
				return this.item.PresetName;
			}
		}

		private sealed class ColumnProvider : TypeDescriptionProvider
		{
			public ColumnProvider()
				: base(TypeDescriptor.GetProvider(typeof(object)))
			{
			}

			public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
			{
				return new Columns(base.GetTypeDescriptor(objectType, instance));
			}
		}

		private sealed class Columns : CustomTypeDescriptor
		{
			public Columns(ICustomTypeDescriptor parent)
				: base(parent)
			{
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				return new PropertyDescriptorCollection(new PropertyDescriptor[]
				{
					new Column(A.StringTable.G(823), false),
					new Column(A.StringTable.G(57815), true)
				});
			}

			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				return this.GetProperties();
			}
		}

		private sealed class Column : PropertyDescriptor
		{
			private bool description;

			public Column(string name, bool description)
				: base(name, null)
			{
				this.description = description;
			}

			public override Type ComponentType
			{
				get
				{
					return typeof(PresetItemHolder);
				}
			}

			public override Type PropertyType
			{
				get
				{
					return typeof(string);
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue(object component)
			{
				PresetItemHolder holder = (PresetItemHolder)component;
				return this.description ? holder.item.Comments : holder.Name;
			}

			public override void SetValue(object component, object value)
			{
				throw new NotSupportedException();
			}

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override void ResetValue(object component)
			{
			}

			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}
		}
	}
}
