// Stand-in for SRF (StompyRobot framework): the game imports these namespaces but calls none of their helpers.
namespace SRF { }
namespace SRF.Helpers { }
namespace SRF.Components { }
