/*
 * Admin back end in a real browser (headless Chromium driven by playwright-core), through the pages' own scripts:
 * login.aspx (login.js) → default.aspx (shell menu, main frame) → news list of menu 2 (datapage.aspx + data.js)
 * → 添 加 (an image and an image list uploaded and deleted again) → save → the list shows it → 编辑 → save
 * → the list shows the new title → 删除; then the static html screen (htmlcreate) lists the pages of language 中文,
 * and the front end's vote button has its look.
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

        step("upload an image and an image list, delete them: the files go");
        const png = Buffer.from("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==", "base64");
        for (const id of ["Image", "Images"]) {
            const upload = await (await main.$("#iframe" + id)).contentFrame();
            await upload.setInputFiles("input[type=file]", { name: "p.png", mimeType: "image/png", buffer: png });
            await main.waitForFunction(i => document.getElementById(i).value !== "", id);
            const file = site + "upfiles/" + (await main.inputValue("#" + id)).replace(/^\//, "");
            if ((await fetch(file)).status !== 200) throw new Error("uploaded image not served: " + file);
            await main.click("#divimage" + (id === "Images" ? "s" : "") + id + " a:text-is('删除')");
            await main.waitForFunction(i => document.getElementById(i).value === "" && jQuery.active === 0, id);
            if ((await fetch(file)).status !== 404) throw new Error("deleted image still there: " + file);
        }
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

        step("static html screen: language 中文, all columns (UrlType html while it runs)");
        const urlType = t => page.request.post(admin + "install.aspx?type=sys", { form: { UrlType: t } });
        await urlType("html");
        await main.goto(admin + "datapage.aspx?type=htmlcreate");
        await main.check("input[name=Language][value=cn]");
        const [pages] = await Promise.all([page.waitForResponse(r => /datatype=page/.test(r.url())), main.click("#BtnCreate")]);
        const list = await pages.text();
        if (list.indexOf("default.aspx?,index.html|") < 0 || list.indexOf(",news/index.html|") < 0) throw new Error("pages of 中文 not listed: " + list);
        await main.waitForFunction(() => document.getElementById("ToolsResult").innerText.indexOf("生成完成") > -1);
        await main.click("#BtnDelete");
        await main.waitForFunction(() => document.getElementById("ToolsResult").innerText.indexOf("已删除静态文件") > -1);
        await urlType("aspx");

        step("front end: the vote button (blank value) has its look from the template css");
        await page.goto(site);
        const look = await page.$eval("#VoteSubmit", e => getComputedStyle(e).backgroundImage);
        if (look.indexOf("svg") < 0) throw new Error("vote button has no look: " + look);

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
