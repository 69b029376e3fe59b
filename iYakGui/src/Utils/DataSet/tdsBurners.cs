/*
 * A typed DataSet holding one table, "Burner", with six columns describing a CD burner. The table
 * overrides NewRowFromBuilder so that every row it creates is a BurnerRow. BurnerRow's properties
 * read and write the columns by name, casting each value to its column's type.
 */
using System;
using System.Data;

namespace iYakGui.Utils.DataSet
{
	/// <summary>
	/// The CD burners of this system, one Burner row each.
	/// </summary>
	public class tdsBurners : System.Data.DataSet
	{
		private BurnerDataTable tableBurner;

		public tdsBurners()
		{
			this.DataSetName = "tdsBurners";
			this.tableBurner = new BurnerDataTable();
			// The table is created and added once, and Burner returns that same instance every
			// time.
			this.Tables.Add(this.tableBurner);
		}

		public BurnerDataTable Burner
		{
			get{return this.tableBurner;}
		}

		public class BurnerDataTable : DataTable
		{
			public BurnerDataTable() : base("Burner")
			{
				this.Columns.Add("BurnerIndex", typeof(int));
				this.Columns.Add("DriveLetter", typeof(string));
				this.Columns.Add("Vendor", typeof(string));
				this.Columns.Add("Model", typeof(string));
				this.Columns.Add("MaxWriteSpeed", typeof(short));
				this.Columns.Add("PickListDescription", typeof(string));
			}

			public BurnerRow NewBurnerRow()
			{
				// NewRow builds the row through NewRowFromBuilder below, so this cast succeeds.
				return (BurnerRow) this.NewRow();
			}

			public void AddBurnerRow(BurnerRow argRow)
			{
				// The row must come from this table's NewBurnerRow; Rows.Add throws
				// ArgumentException for a row that belongs to another table.
				this.Rows.Add(argRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder argBuilder)
			{
				return new BurnerRow(argBuilder);
			}
		}

		public class BurnerRow : DataRow
		{
			/// <summary>
			/// Only this assembly constructs rows, and always through the table's builder.
			/// </summary>
			internal BurnerRow(DataRowBuilder argBuilder) : base(argBuilder)
			{
			}

			/// <summary>
			/// Until a column is set it holds DBNull, and the cast in its getter then throws
			/// InvalidCastException.
			/// </summary>
			public int BurnerIndex
			{
				get{return (int) this["BurnerIndex"];}
				set{this["BurnerIndex"] = value;}
			}
			public string DriveLetter
			{
				get{return (string) this["DriveLetter"];}
				set{this["DriveLetter"] = value;}
			}
			public string Vendor
			{
				get{return (string) this["Vendor"];}
				set{this["Vendor"] = value;}
			}
			public string Model
			{
				get{return (string) this["Model"];}
				set{this["Model"] = value;}
			}
			public short MaxWriteSpeed
			{
				get{return (short) this["MaxWriteSpeed"];}
				set{this["MaxWriteSpeed"] = value;}
			}
			public string PickListDescription
			{
				get{return (string) this["PickListDescription"];}
				set{this["PickListDescription"] = value;}
			}
		}
	}
}
