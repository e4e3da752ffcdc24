using System;
using JalvaTor.ZalsaLio.Forms.controls;
using JalvaTor.ZalsaLio.models;
using System.Collections.Generic;
using JalvaTor.ZalsaLio.manager;

namespace JalvaTor.ZalsaLio.Forms.events
{
	/// <summary>
	/// Событие об окончании восстановления свидетельств из ЦБД
	/// </summary>
	public class RestoreFromCbdFinishedEventArgs : EventArgs
	{
		/// <summary>
		/// Свидетельства
		/// </summary>
		IList<Certificate> _certificates;

		/// <summary>
		/// Свидетельства
		/// </summary>
		public IList<Certificate> Certificates
		{
			// Returns that same list, so any change a handler makes is seen by later handlers.
			get { return _certificates; }
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="certificates">Свидетельства</param>
		public RestoreFromCbdFinishedEventArgs(IList<Certificate> certificates)
		{
			// The list reference is stored as passed, with no copy or null check, so the sender
			// and every handler share one list.
			_certificates = certificates;
		}
	}

	/// <summary>
	/// Объект передачи данных события: События перед вставкой макрострок из БД.
	/// </summary>
	public class InsertMacroStringBeforeEventArgs : EventArgs
	{
		private MacroString currentMacroString;
		/// <summary>
		/// Текущая макрострока.
		/// </summary>
		public MacroString CurrentMacroString
		{
			get { return currentMacroString; }
		}

		public InsertMacroStringBeforeEventArgs(MacroString macroString)
		{
			// There is no setter, so handlers cannot swap the macro string, though a null one is
			// accepted.
			currentMacroString = macroString;
		}
	}
}
