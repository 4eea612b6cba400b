/*
 * Admin back end in a real browser (headless Chromium driven by playwright-core), through the pages' own scripts:
 * login.aspx (login.js) → default.aspx (shell menu, main frame) → news list of menu 2 (datapage.aspx + data.js)
 * → 添 加 → save → the list shows it → 编辑 → save → the list shows the new title → 删除.
 * Usage: node admin-edit.js <site url>   (exit code 0 and "OK" on the last line = passed)
 */
"use strict";
const fs = require("fs");
const os = require("os");
const path = require("path");
const { chromium } = require("playwright-core");

const site = (process.argv[2] || "").replace(/\/?$/, "/");
if (!/^https?:\/\//.test(site)) { console.error("usage: node admin-edit.js <site url>"); process.exit(2); }
const admin = site + "admins/";
const stamp = Date.now().toString(36);
const title = "Browser news " + stamp, title2 = "Browser news edited " + stamp;

function step(text) { console.log("- " + text); }

// 主框架(datapage.aspx)中 #DataList 出现含 text 的行
async function listShows(frame, text) {
    await frame.waitForFunction(t => {
        const list = document.getElementById("DataList");
        return list && list.style.display !== "none" && list.innerText.indexOf(t) > -1;
    }, text, { timeout: 20000 });
}

(async () => {
    const userDataDir = fs.mkdtempSync(path.join(os.tmpdir(), "peldarel-chromium-"));
    const context = await chromium.launchPersistentContext(userDataDir, {
        executablePath: "/usr/bin/chromium",
        headless: true,
        args: ["--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
            "--disable-component-update", "--disable-sync"]
    });
    const errors = [];
    try {
        const page = context.pages()[0] || await context.newPage();
        page.setDefaultTimeout(20000);
        page.on("dialog", d => d.accept());
        page.on("pageerror", e => errors.push(e.message));
        context.on("page", p => p.on("pageerror", e => errors.push(e.message)));

        step("login");
        await page.goto(admin + "login.aspx");
        await page.fill("#UserAccount", "admin");
        await page.fill("#UserPwd", "admin888");
        await Promise.all([page.waitForURL(admin + "default.aspx"), page.click("#LoginForm input[type=submit]")]);

        step("shell menu opens the first entry (menus) in the main frame");
        await page.waitForSelector("#Menu dd a.on");
        const main = page.frame({ name: "main" });
        await main.waitForSelector("#DataList a[href*='type=news']");

        step("news list of menu 2");
        await Promise.all([main.waitForNavigation(), main.click("#DataList a[href='datapage.aspx?type=news&menuid=2']")]);
        // 列表的请求(总数, 列表片段)都已完成
        await main.waitForFunction(() => window.CmsData && CmsData.Type === "news" && document.readyState === "complete" && jQuery.active === 0);

        step("add");
        await main.click("#BtnAdd");
        await main.waitForSelector("#myformadu #Title");
        await main.fill("#Title", title);
        await main.selectOption("#CategoryID", "2");
        await main.fill("#myEditorContent textarea", "<p>Written in the browser</p>");
        await main.click("#BtnSubmit");
        await listShows(main, title);

        step("edit");
        const row = main.locator("#DataList tr", { hasText: title });
        await row.locator("a", { hasText: "编辑" }).click();
        await main.waitForFunction(t => { const e = document.getElementById("Title"); return e && e.value === t; }, title);
        const content = await main.inputValue("#myEditorContent textarea");
        if (content.indexOf("Written in the browser") < 0) throw new Error("editor content not loaded: " + content);
        await main.fill("#Title", title2);
        await main.click("#BtnSubmit");
        await listShows(main, title2);
        if ((await main.innerText("#DataList")).indexOf(title) > -1) throw new Error("old title still listed");
        const message = await main.innerText("#MsgSuccess");
        if (message.indexOf("保存成功") < 0) throw new Error("no success message: " + message);

        step("delete");
        await main.locator("#DataList tr", { hasText: title2 }).locator("a", { hasText: "删除" }).click();
        await main.waitForFunction(t => document.getElementById("DataList").innerText.indexOf(t) < 0, title2);

        if (errors.length > 0) throw new Error("page script errors: " + errors.join(" | "));
        console.log("OK");
    } finally {
        await context.close();
        fs.rmSync(userDataDir, { recursive: true, force: true });
    }
})().catch(e => {
    console.error("FAILED: " + (e && e.stack || e));
    process.exit(1);
});
