/*
 * Describes one column of the rotated history table. It carries the PFP the column comes from,
 * whether it holds cumulated values, its periodized source collection, and the flags that AddRow
 * and AddObjects read to fill it.
 */
using BRAVEBEX.Proteus.Configuration.Data;
using Garlevan.Project.Timephasing;
using System;
using System.Data;

namespace Proteus.Data {
	public class RotatedHistDataColumn : DataColumn {
		public int Id { get; private set; }
		public int OtherId { get; set; }
		public PFP PFP { get; private set; }
		public bool DivideByHoursPerDay { get; private set; }
		public bool Accumulated { get; private set; }
		/// <summary>
		/// Divisor for percentage columns, or the value copied into maximum columns; it is set
		/// after construction.
		/// </summary>
		public double? FinishValue { get; set; }
		public bool IsPercentage { get; set; }
		public bool IsMaximum { get; set; }
		public bool GenerateAsTheOtherValue { get; set; }
		public bool IsSelected { get; set; }
		public TimephasedDataCollection TimephasedDataCollection { get; set; }

		public RotatedHistDataColumn(int pId, string pColumnName, string pCaption, Type pDataType, PFP pPFP, bool pDivideByHoursPerDay, bool pAccumulated, bool pGenerateAsTheOtherValue, bool pIsSelected, TimephasedDataCollection pTimephasedDataCollection)
			: base(pColumnName, pDataType) {
			Id = pId;
			// -1 means no paired column, and FindOtherDataColumn ignores values below 0.
			OtherId = -1;
			Caption = pCaption;
			PFP = pPFP;
			DivideByHoursPerDay = pDivideByHoursPerDay;
			Accumulated = pAccumulated;
			GenerateAsTheOtherValue = pGenerateAsTheOtherValue;
			IsSelected = pIsSelected;
			TimephasedDataCollection = pTimephasedDataCollection;
		}

	}
}
