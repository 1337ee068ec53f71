/*
 * Records one test outcome for a user: the test type, a status type and the result value. The
 * result has one nullable slot for each value kind (int, bool, string, date, decimal, float). A
 * result fills the slot that fits its test and leaves the others null, and the null-skipping JSON
 * setting then omits the unused slots.
 */
using Newtonsoft.Json;
using System;

namespace ZalriVo.DeviceCheck.Model.Test
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TestResultDto : BaseDto
    {
        private string _userId;
        public string UserId
        {
            get => _userId;
            set => SetProperty(ref _userId, value);
        }
        private int _testStatusTypeId;
        public int TestStatusTypeId
        {
            get => _testStatusTypeId;
            set => SetProperty(ref _testStatusTypeId, value);
        }
        /// <summary>
        /// TestTypeId and TestStatusTypeId are non-nullable ints, so they are always serialized, as
        /// 0 when unset.
        /// </summary>
        private int _testTypeId;
        public int TestTypeId
        {
            get => _testTypeId;
            set => SetProperty(ref _testTypeId, value);
        }
        /// <summary>
        /// Nothing here makes exactly one Result field non-null; several or none may be set.
        /// </summary>
        private int? _resultInt;
        public int? ResultInt
        {
            get => _resultInt;
            set => SetProperty(ref _resultInt, value);
        }
        private bool? _resultBool;
        public bool? ResultBool
        {
            get => _resultBool;
            set => SetProperty(ref _resultBool, value);
        }
        private string _resultString;
        public string ResultString
        {
            get => _resultString;
            set => SetProperty(ref _resultString, value);
        }
        private DateTime? _resultDate;
        public DateTime? ResultDate
        {
            get => _resultDate;
            set => SetProperty(ref _resultDate, value);
        }
        private decimal? _resultDecimal;
        public decimal? ResultDecimal
        {
            get => _resultDecimal;
            set => SetProperty(ref _resultDecimal, value);
        }
        private float? _resultFloat;
        public float? ResultFloat
        {
            get => _resultFloat;
            set => SetProperty(ref _resultFloat, value);
        }
    }

}
