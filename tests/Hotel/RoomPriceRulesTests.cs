using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AndroidHost;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using Xunit;

namespace SolmeVik.Tests.Hotel
{
    /// <summary>
    /// How a stay is priced (HotelMobileBusinessLogic.GetRoomTotalAmount, which the check-in's calculation runs) by the
    /// price channels of the data: the website (1) gives standard rooms 140 000 a night and deluxe rooms 280 000, 320 000
    /// on Saturdays and Sundays; the agent (2) gives standard rooms 170 000 in this year's summer season; without a price
    /// of the channel a night costs the room's own price (150 000).
    /// </summary>
    public sealed class RoomPriceRulesTests : IAsyncLifetime
    {
        private readonly HotelServerFixture server = new HotelServerFixture();
        private readonly HotelMobileBusinessLogic logic = new HotelMobileBusinessLogic();
        /// <summary>
        /// The room's own prices apply only where the channel gives none.
        /// </summary>
        private readonly RoomView room = new RoomView { Price = 150000, AddPersonPrice = 40000, AddBedPrice = 30000, HalfRoomPrice = 75000 };

        /// <summary>
        /// GetRoomTotalAmount reads channel prices from the server, which needs a signed-in
        /// session.
        /// </summary>
        public Task InitializeAsync() => Device.Login("admin", "admin");

        public Task DisposeAsync()
        {
            logic.Dispose();
            server.Dispose();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The stay ends the given number of nights after begin. Beds and guests default to none.
        /// </summary>
        private Task<CalculateAmountModel> Price(long channel, long roomType, DateTime begin, int nights,
            string halfDay = "N", List<CheckInGuestLine> beds = null, List<CheckInGuestLine> guests = null) =>
            logic.GetRoomTotalAmount(channel, begin, begin.AddDays(nights), roomType, room, null,
                beds ?? new List<CheckInGuestLine>(), guests ?? new List<CheckInGuestLine>(), halfDay);

        /// <summary>
        /// Totals worked out: 2 × 140 000; 280 000 + 2 × 320 000; 2 × 170 000; 2 × 150 000; 150
        /// 000; 140 000; two nights in season at 170 000 + one after it at 150 000.
        /// </summary>
        [Theory]
        [InlineData(1, 1, "2025-03-04", 2, 280000)]   // the website's standard price, night by night
        [InlineData(1, 2, "2025-03-07", 3, 920000)]   // deluxe: Friday 280 000, Saturday and Sunday 320 000
        [InlineData(2, 1, "07-10", 2, 340000)]        // the agent's summer price in this year's summer
        [InlineData(2, 1, "01-10", 2, 300000)]        // out of the season: the room's own price, not the agent's older one
        [InlineData(0, 1, "2025-03-04", 1, 150000)]   // no channel: the room's own price
        [InlineData(1, 1, "2020-01-01", 1, 140000)]   // a price from the stay's first day
        [InlineData(2, 1, "08-30", 3, 490000)]        // the nights after the summer season: the room's own price
        public async Task NightsArePricedByTheChannelsWeekDayAndSeasonPrices(long channel, long roomType, string begin, int nights, decimal total)
        {
            // A begin of the form MM-dd is put in this year, as seasons are.
            var date = DateTime.Parse(begin.Length == 5 ? DateTime.Today.Year + "-" + begin : begin);

            var amount = await Price(channel, roomType, date, nights);

            Assert.Equal(total, amount.RoomAmount);
            Assert.Equal(total, amount.TotalAmount);
        }

        [Fact]
        public async Task AddedGuestsBedsAndAHalfDayArePricedByTheChannelToo()
        {
            var begin = new DateTime(2025, 3, 4);
            // the second guest stays both nights, the added bed only the last one
            var guest = new CheckInGuestLine { IsAddPerson = "Y", CheckInDate = begin, CheckOutDate = begin.AddDays(2) };
            var bed = new CheckInGuestLine { HasAdditionalBed = "Y", CheckInDate = begin.AddDays(1), CheckOutDate = begin.AddDays(2) };

            var amount = await Price(1, 1, begin, 2, "Y", new List<CheckInGuestLine> { bed }, new List<CheckInGuestLine> { guest });

            // The added guest costs the channel's 35 000 a night, not the room's 40 000.
            Assert.Equal(2 * 140000 + 2 * 35000, amount.RoomAmount);
            // The bed, for one night, costs the channel's 25 000, not the room's 30 000.
            Assert.Equal(25000, amount.AdditionalBedAmount);
            // A half day is half the night's 140 000 plus half the guest's 35 000.
            Assert.Equal(70000 + 17500, amount.HalfRoomAmount);
            Assert.Equal(350000 + 25000 + 87500, amount.TotalAmount);
        }

        [Fact]
        public void ASeasonIsTakenInTheCurrentYear()
        {
            var year = DateTime.Today.Year;
            var summer = logic.CreateDateByMonthDay(6, 1, 8, 31);
            // a winter season began last year; a day past the month's end is its last
            var winter = logic.CreateDateByMonthDay(12, 1, 2, 31);

            Assert.Equal((new DateTime(year, 6, 1), new DateTime(year, 8, 31)), (summer["BeginDate"], summer["EndDate"]));
            // December comes after February, so the season starts in the previous year. Day 31 of
            // February is cut to its last day, 28 or 29.
            Assert.Equal((new DateTime(year - 1, 12, 1), new DateTime(year, 2, DateTime.DaysInMonth(year, 2))), (winter["BeginDate"], winter["EndDate"]));
        }
    }
}
