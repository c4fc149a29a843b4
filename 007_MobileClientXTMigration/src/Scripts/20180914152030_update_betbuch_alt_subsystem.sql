-- Written for this project: the original script is not part of the first commit and its content is unknown.
-- Migration 20180914152030 runs this embedded script; the plainest statement that runs does nothing.
EXECUTE BLOCK AS BEGIN END
