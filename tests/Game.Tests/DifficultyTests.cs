/*
 * Checks how ProgressionTracker picks a difficulty for a level and mission: the per-mission value
 * from data, easing as attempts on the same mission repeat, the count restarting when another
 * mission or level is attempted, and the DisasterManager hard-mode and forced-value overrides. The
 * constructor clears the tracker's static progression and installs a fresh LevelAttemptTracker,
 * because xUnit builds a new instance for each test and static counts would otherwise carry over.
 */
using UnityEngine;
using Xunit;
using D = GameEnums.eDifficulty;
using L = GameEnums.eLevel;

namespace Game.Tests
{
    public class DifficultyTests : EngineTest
    {
        public DifficultyTests()
        {
            ProgressionTracker.ResetLevelDifficultyProgression();
            SetStatic(typeof(ProgressionTracker), "m_LevelAttemptTracker", new LevelAttemptTracker());
        }

        /// <summary>
        /// Records the attempt before reading, so the returned difficulty already reflects it.
        /// </summary>
        private static D Attempt(L level, int mission)
        {
            ProgressionTracker.TrackAttempt(level, mission);
            return ProgressionTracker.GetDifficulty(level, mission);
        }

        [Fact]
        public void DifficultyFollowsTheFileEasesEveryThreeAttemptsAndIsForced()
        {
            Assert.Equal(D.HARD, ProgressionTracker.GetDifficulty(L.GRIFFIN_ROCK, 5));
            Assert.Equal(D.VERY_EASY, ProgressionTracker.GetDifficulty(L.TECHNOPOLIS, 8));

            // Attempts one and two stay HARD; the third is the first to ease, to AVERAGE.
            Assert.Equal(D.HARD, Attempt(L.GRIFFIN_ROCK, 5));
            Assert.Equal(D.HARD, Attempt(L.GRIFFIN_ROCK, 5));
            Assert.Equal(D.AVERAGE, Attempt(L.GRIFFIN_ROCK, 5));
            // Six attempts in all give EASY; another twelve (eighteen) give BABY_EASY.
            for (int i = 0; i < 3; i++) Attempt(L.GRIFFIN_ROCK, 5);
            Assert.Equal(D.EASY, ProgressionTracker.GetDifficulty(L.GRIFFIN_ROCK, 5));
            for (int i = 0; i < 12; i++) Attempt(L.GRIFFIN_ROCK, 5);
            Assert.Equal(D.BABY_EASY, ProgressionTracker.GetDifficulty(L.GRIFFIN_ROCK, 5));

            // Another mission resets the count, so going back starts from the file's value.
            Assert.Equal(D.HARD, ProgressionTracker.GetDifficulty(L.GRIFFIN_ROCK, 6));
            Assert.Equal(D.HARD, ProgressionTracker.GetDifficulty(L.GRIFFIN_ROCK, 5));
            // Same mission number on another level: this still restarts GRIFFIN_ROCK 5, which
            // reads HARD again after one attempt.
            for (int i = 0; i < 3; i++) Attempt(L.FROSTBURG, 5);
            Assert.Equal(D.HARD, Attempt(L.GRIFFIN_ROCK, 5));

            DisasterManager manager = DisasterManager.Instance;
            // With hard mode set, mission 0 reads VERY_EASY until the progression is reset; after
            // the reset it reads AVERAGE.
            Set(manager, "m_HardModeActive", true);
            Assert.Equal(D.VERY_EASY, ProgressionTracker.GetDifficulty(L.GRIFFIN_ROCK, 0));
            ProgressionTracker.ResetLevelDifficultyProgression();
            Assert.Equal(D.AVERAGE, ProgressionTracker.GetDifficulty(L.GRIFFIN_ROCK, 0));

            // Forced values on, with the forced difficulty not yet set, give AVERAGE; once
            // VERY_HARD is forced, three attempts don't ease it.
            Set(manager, "m_UseForcedValues", true);
            Assert.Equal(D.AVERAGE, ProgressionTracker.GetDifficulty(L.GRIFFIN_ROCK, 0));
            Set(manager, "m_ForcedDifficulty", D.VERY_HARD);
            for (int i = 0; i < 3; i++) Attempt(L.SEAWEED_TOWN, 0);
            Assert.Equal(D.VERY_HARD, ProgressionTracker.GetDifficulty(L.SEAWEED_TOWN, 0));
        }
    }
}
