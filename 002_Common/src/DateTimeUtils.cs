using System; using System.Collections.Generic; using System.Linq; using System.Text; namespace Common { public class DateTimeUtils { public static DateTime DBFormat(DateTime dtime) { if (dtime.Date == DateTime.MinValue) return new DateTime(1973, 1, 1, 0, 0, 0, 0); return new DateTime(dtime.Year, dtime.Month, dtime.Day, dtime.Hour, dtime.Minute, dtime.Second, 0); } }
}
