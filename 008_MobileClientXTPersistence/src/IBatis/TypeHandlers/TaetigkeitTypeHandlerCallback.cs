/*
 * iBatis callback that maps an activity to a short type code and back. When reading, it uses the
 * code together with the TAETIGKEIT_ID column of the same row to create the matching activity
 * subclass. That object carries only its Id; no other field is loaded.
 */
using System;
using IBatisNet.DataMapper.TypeHandlers;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.IBatis.TypeHandlers
{
	public class TaetigkeitTypeHandlerCallback : ITypeHandlerCallback
	{
		public object GetResult(IResultGetter getter)
		{
			var id = getter.DataReader["TAETIGKEIT_ID"] != null ? getter.DataReader["TAETIGKEIT_ID"].ToString() : null;

			// Null is returned when the row has no id or when the column value is not a short, for
			// example another integer type.
			if (string.IsNullOrEmpty(id) || !(getter.Value is short)) return null;

			var taetigkeitTypeId = (TaetigkeitType)(short)getter.Value;

			switch (taetigkeitTypeId)
			{
				case TaetigkeitType.ltLmProbenahme:
					return new LmProbenahme { Id = id };

				case TaetigkeitType.ltLmKontrolle:
					return new LmKontrolle { Id = id };

				case TaetigkeitType.ltLmRisikobeurteilung:
					return new RiskAssessmentResult { Id = id };

				case TaetigkeitType.ltMassnahme:
					return new Massnahme { Id = id };

				case TaetigkeitType.ltWeitere:
					return new WeitereTaetigkeit { Id = id };

				case TaetigkeitType.ltFmProbenahme:
					return new FmProbenahme { Id = id };

				case TaetigkeitType.ltFmKontrolle:
					return new FmKontrolle { Id = id };

				// Any other code gives a plain TaetigkeitBase that carries only the Id.
				default:
					return new TaetigkeitBase() { Id = id };
			}
		}

		public object NullValue
		{
			get { return null; }
		}

		public void SetParameter(IParameterSetter setter, object parameter)
		{
			if (parameter != null)
			{
                // Any non-null activity is written as its type code.
                setter.Value = (short)ConvertToTaetigkeitTypeId(parameter as TaetigkeitBase);
            }
		}

		public object ValueOf(string s)
		{
			// Parsing from a string is not supported for this handler.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Type checks run in this order and the first match wins, so a subclass of an earlier type
		/// gets that type's code. Null, or any type not listed, such as Massnahme, gives ltWeitere.
		/// </summary>
		public static TaetigkeitType ConvertToTaetigkeitTypeId( TaetigkeitBase tb )
		{
			if( tb != null )
			{
				if( tb is LmProbenahme ){
					return TaetigkeitType.ltLmProbenahme;
				} else if( tb is LmKontrolle ){
					return TaetigkeitType.ltLmKontrolle;
				} else if( tb is RiskAssessmentResult ){
					return TaetigkeitType.ltLmRisikobeurteilung;
				} else if( tb is FmKontrolle ){
					return TaetigkeitType.ltFmKontrolle;
				} else if( tb is FmProbenahme ){
					return TaetigkeitType.ltFmProbenahme;
                } else if (tb is TamKontrolle ) {
                    return TaetigkeitType.ltTamKontrolle;
				}			
			}
			return TaetigkeitType.ltWeitere; // Nur noch Weitere Tätigkeit
		}
	}
}
