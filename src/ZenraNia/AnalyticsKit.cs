/*
 * Passes each event name unchanged to the analytics service.
 */
using Services;

namespace ZenraNia {
    public class AnalyticsKit {
        public void Post(string eventName) {
            AnalyticsService.Post(eventName);
        }
    }
}
